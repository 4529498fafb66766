/*
 * Static numeric routines for curve and image data held in arrays. Besides min, max, thresholding
 * and int-to-double conversion, it offers two smoothers for 1-D curves and a Gaussian blur over a
 * row-major 2-D buffer. Each 1-D smoother has an int[] form and a Point[] form that changes only
 * Y. The smoothing and conversion methods write to a clone or a new array and leave the input
 * unchanged. MIN_PRECISION is the shared bound below which a sigma or a weight counts as zero.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    ///  图像处理辅助类
    /// </summary>
    public static class ImageProcessHelper
    {
        /// <summary>
        /// This field is public and not readonly, so any caller can change the bound for every
        /// method below.
        /// </summary>
        public static  double  MIN_PRECISION = 1E-06;
        /// <summary>
        /// Find max value in srcData.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="srcData"></param>
        /// <returns></returns>
        public static T FindMax<T>(T[] srcData)
        {
            if (srcData == null)
            {
                throw new  ArgumentNullException("srcData");
            }
            // For a value type T an empty array throws InvalidOperationException; for a reference
            // type it returns null.
            return srcData.Max();
        }
      
        /// <summary>  
        ///  Find min value in srcData.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="srcData"></param>
        /// <returns></returns>
        public static T FindMin<T>(T[] srcData)
        {
            if (srcData == null)
            {
                throw new  ArgumentNullException("srcData");
            }
            // Behaves like FindMax on an empty array.
            return srcData.Min();
        }
 
        /// <summary>
        ///  数据的阈值处理
        ///  从小到大上扬的数据点都不大于等于指定的阈值时，则全部取阈值 大于指定阈值时取原数据点
        /// </summary>
        /// <param name="pdataSrc"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        public static double[] ThresholdValueProcess(double[] pdataSrc, double threshold)
        {
            if (pdataSrc == null)
            {
                throw new  ArgumentNullException("pdataSrc");
            }
            int iPoints = pdataSrc.Length;
            double[] dataThres = new double[iPoints];

            for (int i = 0; i < iPoints; i++)
            {
                // Values equal to the threshold are dropped too: with threshold 5, [3, 5, 7]
                // becomes [0, 0, 7].
                dataThres[i] = (pdataSrc[i] > threshold) ? pdataSrc[i] : 0;
            }
            return dataThres;
        }
  
        public static double[] ConvertIntToDouble(int[] dataSrc)
        {
            if (dataSrc == null)
            {
                throw new  ArgumentNullException("dataSrc");
            }
            int iCount = dataSrc.Length;
            double[] dataDest = new double[iCount];
            for (int i = 0; i < iCount; i++)
            {
                dataDest[i] = dataSrc[i];
            }
            return dataDest;
        }
 
        /// <summary>
        /// 中值平滑处理算法
        /// </summary>
        /// <param name="srcDrawData"></param>
        /// <returns></returns>
        public static int[] MediumValueSmoothAlg(int[] srcDrawData)
        {
            // A null input gives null. An empty array throws IndexOutOfRangeException at the
            // end-point writes below, and a one-element array comes back as [0].
            if (srcDrawData == null)
            {
                return null;
            }
            //对图形的非首尾两点进行中值平滑算法处理
            int iPoint = 0;
            int jPoint = 0;
            int iAdjust = 0;
            double dist = 0;
            double adjust = 0;

            //声明用于存储经过中值平滑算法处理后的坐标数据对象
            int[] mediumValueData = (int[])srcDrawData.Clone();


            //注意从第二个点开始进行平滑处理 去掉首尾两个点
            for (iPoint = 1; iPoint < srcDrawData.Length - 1; iPoint++)
            {
                // Each interior point is replaced by whichever of its previous, own and next
                // values lies nearest to their mean; the previous value is the starting candidate.
                iAdjust = srcDrawData[iPoint - 1];
                adjust = (double)(srcDrawData[iPoint - 1] + srcDrawData[iPoint] + srcDrawData[iPoint + 1]) / 3;
                dist = Math.Abs(srcDrawData[iPoint - 1] - adjust);
                for (jPoint = 0; jPoint < 2; jPoint++)
                {
                    // The strict comparison keeps the earlier candidate on a tie. Reading always
                    // from srcDrawData means earlier replacements do not feed later ones. Example
                    // [0, 10, 2, 3]: at index 1 the mean is 4 and 2 is nearest; at index 2 the
                    // mean is 5 and 3 is nearest. With both ends zeroed, the result is [0, 2, 3,
                    // 0].
                    if (Math.Abs(srcDrawData[iPoint + jPoint] - adjust) < dist)
                    {
                        dist = Math.Abs(srcDrawData[iPoint + jPoint] - adjust);
                        iAdjust = srcDrawData[iPoint + jPoint];
                    }
                }
                //EmbedValue
                mediumValueData[iPoint] = iAdjust;
            }
            //处理的波形的首尾两端
            //EmbedValue
            mediumValueData[0] = 0;
            //EmbedValue
            mediumValueData[srcDrawData.Length - 1] = 0;

            // Unlike GaussianSmooth1D, this method forces both ends to 0 rather than keeping them.
            return mediumValueData;
        }

        /// <summary>
        /// 中值平滑处理算法
        /// </summary>
        /// <param name="srcDrawData"></param>
        /// <returns></returns>
        public static Point[] MediumValueSmoothAlg(Point[] srcDrawData)
        {
            // Applies the same rules as the int[] overload to Y. X values and the input array stay
            // as they were, because cloning an array of Point structs copies each point.
            if (srcDrawData == null)
            {
                return null;
            }
            //对图形的非首尾两点进行中值平滑算法处理
            int iPoint = 0;
            int jPoint = 0;
            int iAdjust = 0;
            double dist = 0;
            double adjust = 0;

            //声明用于存储经过中值平滑算法处理后的坐标数据对象
            Point[] mediumValueData =  (Point[])srcDrawData.Clone();


            //注意从第二个点开始进行平滑处理 去掉首尾两个点
            for (iPoint = 1; iPoint < srcDrawData.Length - 1; iPoint++)
            {
                iAdjust = srcDrawData[iPoint - 1].Y;
                adjust = (double)(srcDrawData[iPoint - 1].Y + srcDrawData[iPoint].Y + srcDrawData[iPoint + 1].Y) / 3;
                dist = Math.Abs(srcDrawData[iPoint - 1].Y - adjust);
                for (jPoint = 0; jPoint < 2; jPoint++)
                {
                    // Ties keep the earlier point here as well.
                    if (Math.Abs(srcDrawData[iPoint + jPoint].Y - adjust) < dist)
                    {
                        dist = Math.Abs(srcDrawData[iPoint + jPoint].Y - adjust);
                        iAdjust = srcDrawData[iPoint + jPoint].Y;
                    }
                }
                //EmbedValue
                mediumValueData[iPoint].Y = iAdjust;
            }
            //处理的波形的首尾两端
            //EmbedValue
            mediumValueData[0].Y = 0;
            //EmbedValue
            mediumValueData[srcDrawData.Length - 1].Y = 0;
            return mediumValueData;
        }
        /// <summary>
        /// 高斯一维平滑滤波
        /// </summary>
        /// <param name="pSource"></param>
        /// <param name="lStep"></param>
        /// <param name="dDelta"></param>
        /// <returns></returns>
        public static int[] GaussianSmooth1D(int[] pSource, int lStep, double dDelta)
        {
            if (pSource == null)
            {
                return null;
            }
            //临时变量
            //循环控制变量
            int i = 0;
            int j = 0;
            int lDataLen = 0;
            
            double[] dbGauss = null;
            double dSum1 = 0.0;
            double dSum2 = 0.0;
            double dWeight = 0.0;
            int[] aryTmp = (int[])pSource.Clone();
            // A non-positive step or a sigma below MIN_PRECISION returns an unchanged copy.
            if (lStep <= 0 || dDelta < MIN_PRECISION)
            {
                return aryTmp;
            }
            // The kernel has 2·lStep+1 weights: exp(−k²/(2·dDelta²)) at offset k and 1 at the
            // centre. They are not normalized here; each point divides by the sum of the weights
            // it actually used.
            lDataLen = 2 * lStep + 1;
            dbGauss = new double[lDataLen];
            dSum1 = 2.0 * dDelta * dDelta;
            for (i = 1; i <= lStep; i++)
            {
                dWeight = Math.Exp(-1 * i * i / dSum1);
                dbGauss[lStep + i] = dWeight;
                dbGauss[lStep - i] = dWeight;
            }
            dbGauss[lStep] = 1.0;

            // The first and last values are copied through unchanged. Interior points near the
            // ends skip out-of-range neighbours, and the divisor drops those neighbours' weights
            // as well.
            for (i = 1; i < pSource.Length - 1; i++)
            {
                dSum1 = 0.0;
                dSum2 = 0.0;
                for (j = -1 * lStep; j <= lStep; j++)
                {
                    if ((i + j) < 0 || i + j >= pSource.Length)
                        continue;

                    dSum1 += pSource[i + j] * dbGauss[lStep + j];
                    dSum2 += dbGauss[lStep + j];
                }
                if (MIN_PRECISION < dSum2)//比较浮点数时，使用精度范围值，而不是直接用等于
                {
                    // Example with lStep 1 and dDelta 1: the weights are 0.607, 1 and 0.607, so
                    // [0, 10, 0] gives 10 / 2.213 = 4.52 at index 1, stored as 5. Adding 0.5
                    // before the cast rounds to nearest for non-negative averages, but a negative
                    // average such as −2.7 truncates to −2.
                    aryTmp[i] = (int)(0.5 + dSum1 / dSum2);
                }
            }
            return aryTmp;
        }

        /// <summary>
        /// 高斯一维平滑滤波
        /// </summary>
        /// <param name="pSource"></param>
        /// <param name="lStep"></param>
        /// <param name="dDelta"></param>
        /// <returns></returns>
        public static Point[] GaussianSmooth1D(Point[] pSource, int lStep, double dDelta)
        {
            // Uses the same kernel and rules as the int[] overload, applied to Y only; X is kept
            // from the copy.
            if (pSource == null)
            {
                return null;
            }
            //临时变量
            //循环控制变量
            int i = 0;
            int j = 0;
            int lDataLen = 0;
            //double存储一维高斯矩阵
            double[] dbGauss = null;
            double dSum1 = 0.0;
            double dSum2 = 0.0;
            double dWeight = 0.0;
            Point[] aryTmp = (Point[])pSource.Clone();
            if (lStep <= 0 || dDelta < MIN_PRECISION)
            {
                return aryTmp;
            }
            lDataLen = 2 * lStep + 1;
            dbGauss = new double[lDataLen];
            dSum1 = 2.0 * dDelta * dDelta;
            for (i = 1; i <= lStep; i++)
            {
                dWeight = Math.Exp(-1 * i * i / dSum1);
                dbGauss[lStep + i] = dWeight;
                dbGauss[lStep - i] = dWeight;
            }
            dbGauss[lStep] = 1.0;

            //跳过最前面和最后面的点，因为最前面和后面的点需要特殊处理
            for (i = 1; i < pSource.Length - 1; i++)
            {
                dSum1 = 0.0;
                dSum2 = 0.0;
                for (j = -1 * lStep; j <= lStep; j++)
                {
                    //数据处理完整性处理
                    if ((i + j) < 0 || i + j >= pSource.Length)
                        continue;

                    dSum1 += pSource[i + j].Y * dbGauss[lStep + j];
                    dSum2 += dbGauss[lStep + j];
                }
                if (MIN_PRECISION < dSum2)//比较浮点数时，使用精度范围值，而不是直接用等于
                {
                    // Rounds the same way as the int[] overload.
                    aryTmp[i].Y = (int)(0.5 + dSum1 / dSum2);
                }
            }
            return aryTmp;
        }
        /// <summary>
        /// 高斯二维平滑滤波
        /// </summary>
        /// <param name="pdataSrc"></param>
        /// <param name="size_x"></param>
        /// <param name="size_y"></param>
        /// <param name="sigma"></param>
        /// <param name="data_height"></param>
        /// <param name="data_width"></param>
        /// <returns></returns>
        public static double[] GaussianSmooth2D(double[] pdataSrc, int size_x, int size_y, double sigma, int data_height, int data_width)
        {
            // A null input throws here, whereas the 1-D smoothers return null.
            if (pdataSrc == null)
            {
                throw new  ArgumentNullException("pdataSrc");
            }
            double[] pdataDest = (double[])pdataSrc.Clone();
            if (size_x <= 0 || size_y <= 0 || sigma < MIN_PRECISION)
            {
                return pdataDest;
            }
            // Even window sizes return an unchanged copy; odd sizes give the kernel a centre cell
            // at mid_x, mid_y.
            if ((size_x % 2 != 1) || (size_y % 2 != 1))
            {
                return pdataDest;
            }

            //获取高斯权重
            int mid_x = (int)((size_x - 1) / 2.0);
            int mid_y = (int)((size_y - 1) / 2.0);
            double total = 0;
            double[] weight = new double[size_x * size_y]; //权重表
            for (int i = -mid_y; i <= mid_y; i++)
            {
                for (int j = -mid_x; j <= mid_x; j++)
                {
                    // The weights are exp(−(x²+y²)/(2·sigma²)) on a grid of size_y rows by size_x
                    // columns. Weights under MIN_PRECISION are zeroed before they are summed.
                    weight[(i + mid_y) * size_x + j + mid_x] = Math.Exp(-(j * j + i * i) / (2 * sigma * sigma));
 
                    weight[(i + mid_y) * size_x + j + mid_x] = weight[(i + mid_y) * size_x + j + mid_x] < MIN_PRECISION ? 0 : weight[(i + mid_y) * size_x + j + mid_x];
                    total += weight[(i + mid_y) * size_x + j + mid_x];
                }
            }
 
            for (int i = 0; i < size_x * size_y; i++)
            {
                if (total > 0)
                {
                    // After this step the weights sum to 1. Example for a 3×3 window with sigma 1:
                    // the centre is 1, the edges 0.607 and the corners 0.368, for a total of
                    // 4.899, so the centre weight becomes 0.204.
                    weight[i] = weight[i] / total; //归一化后的权重系数
                }
                else
                {
                    return pdataDest;
                }
            }

            //创建一个矩阵增加多个用于存储四周添加的矩阵，从而消除边界
            int iStepX = mid_x;
            int iStepY = mid_y;

            //图像矩阵
            int iMatrixWidth = data_width + size_x - 1;
            int iMatrixHeight = data_height + size_y - 1;
            double[] imageData = new double[iMatrixWidth * iMatrixHeight];
            imageData.Initialize();

            for (int heightIndex = 0; heightIndex < data_height; heightIndex++)
            {
                for (int widthIndex = 0; widthIndex < data_width; widthIndex++)
                {
                    imageData[(heightIndex + iStepY) * iMatrixWidth + (widthIndex + iStepX)] = pdataSrc[heightIndex * data_width + widthIndex];
                }
            }

            for (int i = 0; i < data_height; i++)
            {
                for (int j = 0; j < data_width; j++)
                {
                    //一次设置像素点
                    pdataDest[i * data_width + j] = 0;
                    //设置每一个像素点
                    for (int y = 0; y < size_y; y++)
                    {
                        for (int x = 0; x < size_x; x++)
                        {
                            // Window cell (y, x) at padded position (i + y, j + x) is source pixel
                            // (i + y − mid_y, j + x − mid_x), so the window is centred on (i, j).
                            // Border zeros count in the sum: in the 3×3 example, a corner pixel of
                            // a uniform image of value v comes out as (1 + 2·0.607 + 0.368) /
                            // 4.899 ≈ 0.53·v.
                            pdataDest[i * data_width + j] += weight[y * size_x + x] * imageData[(i + y) * iMatrixWidth + j + x];
                        }
                    }
                }
            }

            // In a longer input, values past data_height × data_width are kept from the clone.
            return pdataDest;
        }
    }
}
