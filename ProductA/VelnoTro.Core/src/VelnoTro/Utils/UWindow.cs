using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace VelnoTro.Utils
{
    /// <summary>
    /// Window geometry kept in the settings as "x|y|width|height|WindowState".
    /// </summary>
    public static class UWindow
    {
        public static void GeometryFromString(string geometry, Form form)
        {
            string[] parts = geometry.Split('|');
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture),
                int.Parse(parts[2], CultureInfo.InvariantCulture), int.Parse(parts[3], CultureInfo.InvariantCulture));
            form.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), parts[4]);
        }

        /// <summary>
        /// A minimized or maximized window keeps the bounds it is restored to.
        /// </summary>
        public static string GeometryToString(Form form)
        {
            Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}", r.X, r.Y, r.Width, r.Height, form.WindowState);
        }
    }
}
