using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace CyteVia.Tests
{
    /// <summary>
    /// Reaching into a window and answering the modal windows that the code opens.
    /// </summary>
    public static class TestUi
    {
        /// <summary>
        /// The control of that name in the window, or else the window's field of that name.
        /// </summary>
        public static T Get<T>(Control Window, string Name)
        {
            if (typeof(Control).IsAssignableFrom(typeof(T)))
                return (T)(object)Window.Controls.Find(Name, true).Single();
            return (T)Window.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Window);
        }

        /// <summary>
        /// Answers the modal windows that open until it is disposed: each timer tick hands the
        /// topmost one to the next step, and the last step to every one after. A step runs outside
        /// the tick, so that a message box it opens does not stop the timer. After a failed step
        /// the windows are closed, and Dispose throws the failure.
        /// </summary>
        public static IDisposable Answer(params Action<Form>[] Steps)
        {
            return new Answerer(Steps);
        }

        sealed class Answerer : IDisposable
        {
            readonly Timer Ticker = new Timer { Interval = 50 };
            Exception Failure;
            int Step;

            public Answerer(Action<Form>[] Steps)
            {
                Ticker.Tick += (s, e) =>
                {
                    Form Top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (Top == null)
                        return;
                    Action<Form> Next = Failure != null ? (f => f.Close()) : Steps[Math.Min(Step++, Steps.Length - 1)];
                    Top.BeginInvoke((MethodInvoker)delegate
                    {
                        try { Next(Top); }
                        catch (Exception ex) { Failure = Failure ?? ex; }
                    });
                };
                Ticker.Start();
            }

            public void Dispose()
            {
                Ticker.Dispose();
                if (Failure != null)
                    ExceptionDispatchInfo.Capture(Failure).Throw();
            }
        }
    }
}
