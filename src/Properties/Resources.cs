/*
 * Builds the program's bitmaps in memory on first request and keeps each one in a static field, so
 * every later read returns the same instance. The six tier properties share MakeTierImage and
 * differ only in label and background colour. LoadingIcon is drawn separately as a plain 32×32
 * square.
 */
using System.Drawing;

namespace CyteVia.Properties
{
    /// <summary>
    /// The program's images: plain placeholders drawn once in code, a coloured plate with the
    /// account tier's name and a grey square for a thumbnail that is still loading.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap accountBasic500, accountPro1000, accountPro1500, accountPro2000, accountPro3000, accountUnlimited, loadingIcon;

        /// <summary>
        /// Each getter assigns inside the ??, so an image is drawn only while its field is still
        /// null.
        /// </summary>
        internal static Bitmap AccountBasic500 { get { return accountBasic500 ?? (accountBasic500 = MakeTierImage("Basic 500", Color.SlateGray)); } }
        internal static Bitmap AccountPro1000 { get { return accountPro1000 ?? (accountPro1000 = MakeTierImage("Pro 1000", Color.SteelBlue)); } }
        internal static Bitmap AccountPro1500 { get { return accountPro1500 ?? (accountPro1500 = MakeTierImage("Pro 1500", Color.SeaGreen)); } }
        internal static Bitmap AccountPro2000 { get { return accountPro2000 ?? (accountPro2000 = MakeTierImage("Pro 2000", Color.DarkOrange)); } }
        internal static Bitmap AccountPro3000 { get { return accountPro3000 ?? (accountPro3000 = MakeTierImage("Pro 3000", Color.Firebrick)); } }
        internal static Bitmap AccountUnlimited { get { return accountUnlimited ?? (accountUnlimited = MakeTierImage("Unlimited", Color.Goldenrod)); } }

        internal static Bitmap LoadingIcon
        {
            get
            {
                if (loadingIcon == null)
                {
                    loadingIcon = new Bitmap(32, 32);
                    using (Graphics g = Graphics.FromImage(loadingIcon))
                    {
                        g.Clear(Color.LightGray);
                    }
                }
                return loadingIcon;
            }
        }

        /// <summary>
        /// Draws Text in white bold sans-serif, centred both ways, on a 120×32 plate filled with
        /// Back. The Graphics, font and format are disposed here, while the returned bitmap stays
        /// undisposed so the properties can cache it.
        /// </summary>
        private static Bitmap MakeTierImage(string Text, Color Back)
        {
            Bitmap img = new Bitmap(120, 32);
            using (Graphics g = Graphics.FromImage(img))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.Clear(Back);
                // The layout rectangle covers the whole bitmap, so a label wider than 120 pixels
                // is wrapped or clipped inside it.
                g.DrawString(Text, font, Brushes.White, new RectangleF(0, 0, img.Width, img.Height), format);
            }
            return img;
        }
    }
}
