/*
 * Declares an internal struct with two native-sized pointer fields and an enum of three image-type
 * codes.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace Out
{
    internal struct StartupOutput
    {
        public System.IntPtr Hook;
        public System.IntPtr Unhook;
    };

    internal enum GdipImageTypeEnum
    {
        Unknown = 0,
        Bitmap = 1,
        Metafile = 2,
    }
}
