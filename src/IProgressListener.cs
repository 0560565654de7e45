/*
 * Declares a callback that receives progress updates as plain text.
 */
namespace CyteVia
{
    interface IProgressListener
    {
        void ProgressEvent(string Text);
    }
}
