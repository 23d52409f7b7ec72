/*
 * The pictures of the alert toasts (Form_Alert): a round badge per kind (success, error, info,
 * warning) and the small close cross, drawn once on first use.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PosCommons.Properties
{
    internal class Resources
    {
        private static Bitmap _tosuccess, _toerror, _toinfo, _towarning, _toicons8_cancel_25px;

        internal static Bitmap tosuccess
        {
            get { return _tosuccess ?? (_tosuccess = Badge(Color.White, "✔")); }
        }

        internal static Bitmap toerror
        {
            get { return _toerror ?? (_toerror = Badge(Color.White, "✖")); }
        }

        internal static Bitmap toinfo
        {
            get { return _toinfo ?? (_toinfo = Badge(Color.White, "i")); }
        }

        internal static Bitmap towarning
        {
            get { return _towarning ?? (_towarning = Badge(Color.White, "!")); }
        }

        internal static Bitmap toicons8_cancel_25px
        {
            get
            {
                if (_toicons8_cancel_25px == null)
                {
                    Bitmap bmp = new Bitmap(25, 25);
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (Pen pen = new Pen(Color.White, 3))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawLine(pen, 6, 6, 19, 19);
                        g.DrawLine(pen, 19, 6, 6, 19);
                    }
                    _toicons8_cancel_25px = bmp;
                }
                return _toicons8_cancel_25px;
            }
        }

        private static Bitmap Badge(Color color, string glyph)
        {
            Bitmap bmp = new Bitmap(48, 48);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(color, 3))
            using (Font font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold, GraphicsUnit.Pixel))
            using (SolidBrush brush = new SolidBrush(color))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawEllipse(pen, 3, 3, 41, 41);
                g.DrawString(glyph, font, brush, new RectangleF(0, 0, 48, 48), sf);
            }
            return bmp;
        }
    }
}
