using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 公共单位转换类
    /// </summary>
    public class UnitChange
    {
        /// <summary>
        /// 水平物理尺寸（mm）
        /// </summary>
        private const short HORZSIZE = 4;

        /// <summary>
        /// 垂直物理尺寸（mm）
        /// </summary>
        private const short VERTSIZE = 6;

        /// <summary>
        /// 水平（X方向）像素数
        /// </summary>
        private const short HORZRES = 8;

        /// <summary>
        /// 垂直（Y方向）像素数
        /// </summary>
        private const short VERTRES = 10;

        /// <summary>
        /// 物理偏移量
        /// </summary>
        private const short PHYSICALOFFSETX = 112;

        /// <summary>
        /// 物理偏移量
        /// </summary>
        private const short PHYSICALOFFSETY = 113;

        /// <summary>
        /// 屏幕设备环境句柄
        /// </summary>
        private static IntPtr hScreenDc = UnitChange.CreateDC("DISPLAY", null, null, IntPtr.Zero);


        /// <summary>
        /// 创建设备环境句柄
        /// </summary>
        /// <returns>设备环境句柄</returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateDC(
                               string lpszDriver,            // 驱动名称
                               string lpszDevice,            // 设备名称
                               string lpszOutput,            // 无用，可以设定为null
                               IntPtr lpInitData             // 任意的打印机数据
                            );

        /// <summary>
        /// 获取设备设置
        /// </summary>
        /// <param name="hDc">
        /// 设备环境句柄
        /// </param>
        /// <param name="funct">
        /// 返回值参数
        /// </param>
        /// <returns>
        /// 设置值
        /// </returns>
        [DllImport("gdi32.dll")]
        private static extern short GetDeviceCaps(IntPtr hDc, int funct);

        /// <summary>
        /// 计算屏幕横向的分辨率
        /// </summary>
        /// <returns>分辨率</returns>
        private static short ScreenHorzRes()
        {
            // HORZRES is a GetDeviceCaps index, not a size; the call returns the screen width in
            // pixels.
            return GetDeviceCaps(hScreenDc, HORZRES);
        }

        /// <summary>
        /// 计算屏幕横向的尺寸（mm）
        /// </summary>
        /// <returns>尺寸</returns>
        private static short ScreenHorzSize()
        {
            short x = 0;
            // A 5.1 version that carries a build number already compares greater than Version(5,
            // 1), so it also takes the fixed 337 mm branch.
            if (Environment.OSVersion.Version > new Version(5, 1))
            {
                x = 337;
            }
            else
            {
                // The literal 4 is the same index as HORZSIZE.
                x = GetDeviceCaps(hScreenDc, 4);  //横向长度mm
            }
            return x;
        }

        /// <summary>
        /// 计算屏幕纵向的分辨率
        /// </summary>
        /// <returns>分辨率</returns>
        private static short ScreenVertRes()
        {
            return GetDeviceCaps(hScreenDc, VERTRES);
        }

        /// <summary>
        /// 计算屏幕纵向的尺寸（mm）
        /// </summary>
        /// <returns>尺寸</returns>
        private static short ScreenVertSize()
        {
            short y = 0;
            if (Environment.OSVersion.Version > new Version(5, 1))
            {
                y = 270;
            }
            else
            {
                y = GetDeviceCaps(hScreenDc, VERTSIZE);
            }
            return y;
        }

        /// <summary>
        /// 将横向像素转换为尺寸(mm)
        /// </summary>
        /// <param name="X">像素</param>
        /// <returns>尺寸宽</returns>
        public static int PixToMmX(int X)
        {
            // Integer maths multiplies first, then truncates. With 337 mm over 1280 px, 100 px
            // gives 33700 / 1280 = 26 mm. A zero resolution throws DivideByZeroException.
            return X * ScreenHorzSize() / ScreenHorzRes();
        }

        /// <summary>
        /// 将纵向像素转换为尺寸（mm）
        /// </summary>
        /// <param name="Y">像素</param>
        /// <returns>尺寸高</returns>
        public static int PixToMmY(int Y)
        {
            return Y * ScreenVertSize() / ScreenVertRes();
        }



        /// <summary>
        /// 将横向像素转换为尺寸 (mm)
        /// </summary>
        /// <param name="X">像素</param>
        /// <returns>尺寸宽</returns>
        public static Double PixToDoubleMmX(int X)
        {
            // The cast keeps the fraction: 100 px gives about 26.33 mm.
            return X * (Double)ScreenHorzSize() / ScreenHorzRes();
        }

        /// <summary>
        /// 将纵向像素转换为尺寸（mm）
        /// </summary>
        /// <param name="Y">像素</param>
        /// <returns>尺寸高</returns>
        public static Double PixToDoubleMmY(int Y)
        {
            return Y * (Double)ScreenVertSize() / ScreenVertRes();
        }

        /// <summary>
        /// 将像素点坐标转换为mm坐标
        /// </summary>
        /// <param name="pt">像素坐标</param>
        /// <returns>毫米坐标</returns>
        public static Point PixToMmPoint(Point pt)
        {
            return new Point(PixToMmX(pt.X), PixToMmY(pt.Y));
        }

        /// <summary>
        /// 将横向尺寸转换为像素
        /// </summary>
        /// <param name="X">尺寸（mm）</param>
        /// <returns>像素</returns>
        public static int MmToPixX(int X)
        {
            // Truncates, so round trips lose size. 10 mm gives 12800 / 337 = 37 px, and 37 px
            // converts back to only 9 mm.
            return X * ScreenHorzRes() / ScreenHorzSize();
        }

        /// <summary>
        /// 将纵向尺寸转换为像素
        /// </summary>
        /// <param name="Y">尺寸（mm）</param>
        /// <returns>像素</returns>
        public static int MmToPixY(int Y)
        {
            return Y * ScreenVertRes() / ScreenVertSize();
        }

        /// <summary>
        /// 将纵向尺寸转换为像素
        /// </summary>
        /// <param name="Y">尺寸（mm）</param>
        /// <returns>像素</returns>
        public static float MmToPixY(float Y)
        {
            // The float overload does not truncate: 10 mm gives about 37.98 px.
            return Y * ScreenVertRes() / ScreenVertSize();
        }

        /// <summary>
        /// 将毫米坐标转换为像素点坐标
        /// </summary>
        /// <param name="pt">毫米坐标</param>
        /// <returns>像素坐标</returns>
        public static Point MmToPixPoint(Point pt)
        {
            return new Point(MmToPixX(pt.X), MmToPixY(pt.Y));
        }

        /// <summary>
        /// 将毫米尺寸转换为打印机像素
        /// </summary>
        /// <param name="Dpi">dpi</param>
        /// <param name="mm">毫米</param>
        /// <returns>打印机像素</returns>
        public static int MmToPrintPixel(int Dpi, int mm)
        {
            // Same as Dpi * mm / 25.4 kept in integers, truncated. At 300 dpi, 10 mm gives 30000 /
            // 254 = 118. Dpi * 10 * mm must stay within int range.
            return Dpi * 10 * mm / 254;
        }

        /// <summary>
        /// MM转化为打印机像素(小数能正确计算)
        /// </summary>
        /// <param name="Dpi">dpi</param>
        /// <param name="mm">毫米</param>
        /// <returns>打印机像素</returns>
        public static int MmToPrintPixel(float Dpi, float mm)
        {
            // The cast truncates toward zero: 300 dpi and 10 mm give 118.11, so 118.
            return (int)(Dpi * 10 * mm / 254);
        }

        /// <summary>
        /// 打印机像素转化成MM
        /// </summary>
        /// <param name="Dpi">Dpi</param>
        /// <param name="pixel">打印机像素</param>
        /// <returns>毫米</returns>
        public static float PrintPixelToMm(float Dpi, int pixel)
        {
            // 25.4 / Dpi is millimetres per pixel: 118 px at 300 dpi gives about 9.99 mm. A zero
            // Dpi yields infinity or NaN, not an exception.
            return (float)(25.4 / Dpi * pixel);
        }

        /// <summary>
        /// MM转化为像素
        /// </summary>
        /// <param name="Dpi">dpi</param>
        /// <param name="mm">毫米</param>
        /// <returns>像素</returns>
        public static int MmToPixel(float Dpi, int mm)
        {
            // Convert.ToInt32 rounds to nearest, with ties to even, unlike MmToPrintPixel, which
            // truncates. At 96 dpi, 10 mm gives 37.8, so 38.
            return Convert.ToInt32(Dpi * mm / 25.4);
        }

        /// <summary>
        /// 将指定的尺寸转化为mm毫米
        /// </summary>
        /// <param name="Dpi">DPI</param>
        /// <param name="pixel">像素</param>
        /// <returns>毫米</returns>
        public static int PixelToMm(float Dpi, int pixel)
        {
            // Truncates: at 96 dpi, 38 px gives 10 mm, but 37 px gives 9.
            return (int)(25.4 / Dpi * pixel);
        }
    }
}
