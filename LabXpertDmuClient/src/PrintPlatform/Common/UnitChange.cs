/*
 * Converts between pixels and millimetres on the screen, and from millimetres to printer pixels at
 * a given DPI. Screen resolution comes from GDI device caps on a display device context. That
 * context is created once, when the type is first used, and shared by every call. Physical size is
 * queried on OS versions up to 5.1, while later versions use fixed sizes. The integer methods
 * multiply before dividing and truncate the result.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
namespace PrintPlatform.Common
{
    public class UnitChange
    {
        //Device caps indices for screen size (mm) and resolution (pixels)
        const short HORZSIZE = 4;
        const short VERTSIZE = 6;
        const short HORZRES = 8;
        const short VERTRES = 10;

        // The device caps Indices for PhysicalOffsetX and PhysicalOffsetY.
        const short PHYSICALOFFSETX = 112;
        const short PHYSICALOFFSETY = 113;


        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(string lpszDriver, string lpszDevice,
                                  string lpszOutput, IntPtr lpInitData);
        static IntPtr hScreenDc=UnitChange.CreateDC("DISPLAY", null, null, IntPtr.Zero); 
        [DllImport("gdi32.dll")]
        static private extern short GetDeviceCaps(IntPtr hDc,
           int funct);
        static private short ScreenHorzRes()
        {
            return GetDeviceCaps(hScreenDc, HORZRES);
        }
        static private short ScreenHorzSize()
        {
            short ScreenSize=0;
            // For OS versions above 5.1 the fixed width is returned instead of the HORZSIZE query.
            // ScreenVertSize follows the same rule with its own constant.
            if (Environment.OSVersion.Version > new Version(5, 1))
            {
                ScreenSize = 337;
            }
            else
            {
                ScreenSize = GetDeviceCaps(hScreenDc, HORZSIZE);
            }
            return ScreenSize;
        }
        static private short ScreenVertRes()
        {
            return GetDeviceCaps(hScreenDc, VERTRES);
        }
        static private short ScreenVertSize()
        {
            short ScreenSize = 0;
            if (Environment.OSVersion.Version > new Version(5, 1))
            {
                ScreenSize = 270;
            }
            else
            {
                ScreenSize = GetDeviceCaps(hScreenDc, VERTSIZE);
            }
            return ScreenSize;
        }
        public static int PixToMmX(int X)
        {
            // Multiplying before dividing keeps precision, and the result is truncated. For
            // example, 100 px with a size of 337 and a resolution of 1920 gives 33700 / 1920 = 17.
            return (X * ScreenHorzSize() / ScreenHorzRes());
        }
        public static int PixToMmY(int Y)
        {
            return (Y * ScreenVertSize() / ScreenVertRes());
        }
        public static double PixToDoubleMmX(int X)
        {
            return ((double)X * (double)ScreenHorzSize() / (double)ScreenHorzRes());
        }
        public static double PixToDoubleMmY(int Y)
        {
            return ((double)Y * (double)ScreenVertSize() / (double)ScreenVertRes());
        }
        public static Point PixToMmPoint(Point pt)
        {
            return (new Point(PixToMmX(pt.X), PixToMmY(pt.Y)));
        }
        public static int MmToPixX(int X)
        {
            return (X * ScreenHorzRes() / ScreenHorzSize());
        }
        public static int MmToPixY(int Y)
        {
            return (Y * ScreenVertRes() /ScreenVertSize());
        }
        public static Point MmToPixPoint(Point pt)
        {
            return (new Point(MmToPixX(pt.X), MmToPixY(pt.Y)));
        }
        //1英寸=25.4mm
        public static int MmToPrintPixel(int Dpi, int mm)
        {
            // Uses 254 tenths of a millimetre per inch to stay in integers. For example, 300 dpi
            // and 10 mm give 30000 / 254 = 118.
            return (Dpi *10*mm/254);
        }
    }
}
