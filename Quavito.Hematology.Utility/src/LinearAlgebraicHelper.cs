/*
 * Static helpers for dense double[,] matrices: inversion count of an index sequence, identity,
 * transpose, product, tolerance-based comparison, minor extraction, determinant, adjugate and
 * inverse. The determinant sums signed products over every column permutation, taking each sign
 * from GetContraryOrder. The adjugate calls Complement and Det for each element and then
 * transposes the result. Inverse divides that adjugate by the determinant. Every method returns a
 * newly allocated array and leaves its inputs unchanged.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 线性代数工具
    /// </summary>
    public static class LinearAlgebraicHelper
    {
        #region 公共方法
        /// <summary>
        /// 逆序数
        /// </summary>
        public static int GetContraryOrder(IList<int> indice)
        {
            if (indice == null)
                throw new ArgumentNullException("indice");

            // Counts pairs (i, j) with i < j whose values are out of order, checking each pair
            // once in O(n²) time. Example: [2, 0, 1] has the pairs (2,0) and (2,1), so the result
            // is 2. An empty or one-element list gives 0.
            int result = 0;
            for (int i = 0; i < indice.Count; i++)
            {
                for (int j = i + 1; j < indice.Count; j++)
                {
                    if (indice[i] > indice[j])
                        result++;
                }
            }

            return result;
        }
        /// <summary>
        /// 单位矩阵
        /// </summary>
        /// <param name="rank">方阵阶数</param>
        public static double[,] Identity(int rank)
        {
            if (rank <= 0)
                throw new ArgumentOutOfRangeException("rank");

            double[,] result = new double[rank, rank];
            for (int i = 0; i < rank; i++)
            {
                for (int j = 0; j < rank; j++)
                {
                    // Places 1 on the main diagonal and 0 elsewhere, so Multiply(m, Identity(n))
                    // returns a copy of an m with n columns.
                    result[i, j] = (i == j) ? 1 : 0;
                }
            }

            return result;
        }
        /// <summary>
        /// 行列式
        /// </summary>
        public static double Det(double[,] matrix)
        {
            // Cost grows factorially with the rank, because DetBasicImpl enumerates every
            // permutation once the matrix is 3×3 or larger.
            return DetBasicImpl(matrix);
        }
        /// <summary>
        /// 余子式
        /// </summary>
        /// <param name="rowIndex">移除的行</param>
        /// <param name="colIndex">移除的列</param>
        public static double[,] Complement(double[,] matrix,
            int rowIndex, int colIndex)
        {
            if (matrix == null)
                throw new ArgumentNullException("matrix");
            int origMatrixRowCount = matrix.GetLength(0);
            int origMatrixColCount = matrix.GetLength(1);
            if (rowIndex < 0 || rowIndex >= origMatrixRowCount)
                throw new ArgumentOutOfRangeException("rowIndex");
            if (colIndex < 0 || colIndex >= origMatrixColCount)
                throw new ArgumentOutOfRangeException("colIndex");

            // The removed row or column shrinks each dimension by one, so a 1×n or n×1 matrix has
            // no minor and is rejected below.
            int rowCount = origMatrixRowCount - 1;
            int colCount = origMatrixColCount - 1;
            if (rowCount <= 0 || colCount <= 0)
                throw new ArgumentException("Can't get complement.");
            double[,] result = new double[rowCount, colCount];
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    // Indices at or past the removed row or column shift by one to skip it.
                    // Example: removing row 1 and column 0 from a 3×3 matrix gives result[1,0] =
                    // matrix[2,1].
                    int compI = (i >= rowIndex) ? i + 1 : i;
                    int compJ = (j >= colIndex) ? j + 1 : j;
                    result[i, j] = matrix[compI, compJ];
                }
            }

            return result;
        }
        /// <summary>
        /// 逆矩阵--返回null表示该矩阵不可逆
        /// </summary>
        public static double[,] Inverse(double[,] matrix)
        {
            // Returns null only when the determinant is exactly 0. A nearly singular matrix still
            // gets inverted.
            return InverseAccompanyImpl(matrix);
        }
        /// <summary>
        /// 伴随矩阵
        /// </summary>
        public static double[,] Accompany(double[,] matrix)
        {
            return AccompanyDetImpl(matrix);
        }
        /// <summary>
        /// 矩阵转置
        /// </summary>
        public static double[,] Transpose(double[,] matrix)
        {
            if (matrix == null)
                throw new ArgumentNullException("matrix");

            int rowCount = matrix.GetLength(0);
            int colCount = matrix.GetLength(1);
            if (rowCount <= 0 || colCount <= 0)
                throw new ArgumentException("Must be non-empty matrix.");

            // The dimensions swap, so an r×c input produces a c×r result.
            double[,] result = new double[colCount, rowCount];
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    result[j, i] = matrix[i, j];
                }
            }

            return result;
        }
        /// <summary>
        /// 两矩阵相乘
        /// </summary>
        public static double[,] Multiply(double[,] matrix1, double[,] matrix2)
        {
            if (matrix1 == null)
                throw new ArgumentNullException("matrix1");
            if (matrix2 == null)
                throw new ArgumentNullException("matrix2");

            int rowCount1 = matrix1.GetLength(0);
            int colCount1 = matrix1.GetLength(1);
            int rowCount2 = matrix2.GetLength(0);
            int colCount2 = matrix2.GetLength(1);

            // The column count of the left matrix must equal the row count of the right one.
            // Example: 2×3 times 3×4 gives 2×4.
            if (rowCount1 <= 0 || colCount1 <= 0 || rowCount2 <= 0 ||
                colCount2 <= 0 || colCount1 != rowCount2)
                throw new ArgumentException("Must non-empty and can be multiplied.");

            double[,] result = new double[rowCount1, colCount2];
            for (int i = 0; i < rowCount1; i++)
            {
                for (int j = 0; j < colCount2; j++)
                {
                    double e = 0;
                    for (int k = 0; k < colCount1; k++)
                    {
                        // Each element is the dot product of row i of the left matrix with column
                        // j of the right one.
                        e += matrix1[i, k] * matrix2[k, j];
                    }
                    result[i, j] = e;
                }
            }

            return result;
        }
        /// <summary>
        /// 判断两矩阵是否相等
        /// </summary>
        public static bool Equals(double[,] matrix1, double[,] matrix2,
            double precision)
        {
            if (matrix1 == null)
                throw new ArgumentNullException("matrix1");
            if (matrix2 == null)
                throw new ArgumentNullException("matrix2");

            int rowCount1 = matrix1.GetLength(0);
            int colCount1 = matrix1.GetLength(1);
            int rowCount2 = matrix2.GetLength(0);
            int colCount2 = matrix2.GetLength(1);

            // Matrices with different shapes are unequal, whatever their elements are.
            if (rowCount1 != rowCount2 || colCount1 != colCount2)
                return false;

            for (int i = 0; i < rowCount1; i++)
            {
                for (int j = 0; j < colCount1; j++)
                {
                    // Elements must differ by strictly less than precision. With precision 0, any
                    // non-empty matrix compares unequal, because the absolute difference is always
                    // at least 0.
                    if (Math.Abs(matrix1[i, j] - matrix2[i, j]) >= precision)
                        return false;
                }
            }

            return true;
        }
        #endregion

        #region 私有静态方法
        /// <summary>
        /// 伴随矩阵
        /// </summary>
        private static double[,] AccompanyDetImpl(double[,] matrix)
        {
            if (matrix == null)
                throw new ArgumentNullException("matrix");
            int rowCount = matrix.GetLength(0);
            int colCount = matrix.GetLength(1);

            // A square matrix of at least 2×2 is required, because each element needs a non-empty
            // minor from Complement.
            if (rowCount <= 1 || colCount <= 1 || rowCount != colCount)
                throw new ArgumentException("Must be n-rank matrix.");

            int rank = rowCount;
            double[,] result = new double[rank, rank];
            for (int i = 0; i < rank; i++)
            {
                for (int j = 0; j < rank; j++)
                {
                    double[,] compilment = Complement(matrix, i, j);
                    double det = Det(compilment);
                    // Signs alternate in a checkerboard pattern: positive when i + j is even.
                    // Transposing the cofactor matrix afterwards gives the adjugate.
                    result[i, j] = ((i + j) % 2 == 0) ? det : -det;
                }
            }

            return Transpose(result);
        }
        /// <summary>
        /// 求逆矩阵
        /// </summary>
        private static double[,] InverseAccompanyImpl(double[,] matrix)
        {
            if (matrix == null)
                throw new ArgumentNullException("matrix");
            int rowCount = matrix.GetLength(0);
            int colCount = matrix.GetLength(1);

            if (rowCount <= 0 || colCount <= 0 || rowCount != colCount)
                throw new ArgumentException("Must be n-rank matrix");

            int rank = rowCount;
            double det = Det(matrix);
            if (det == 0)
                return null;
            // A 1×1 matrix is handled here because Accompany rejects rank 1. Its inverse is simply
            // 1/det.
            if (rank == 1)
            {
                double[,] result1 = new double[1, 1];
                result1[0, 0] = 1 / det;
                return result1;
            }

            double[,] accompany = Accompany(matrix);
            // The adjugate array is newly allocated by Transpose, so dividing it in place does not
            // touch the input. Example: [[1,2],[3,4]] has det -2 and adjugate [[4,-2],[-3,1]],
            // giving [[-2,1],[1.5,-0.5]].
            double[,] dResult = accompany;
            for (int i = 0; i < rank; i++)
            {
                for (int j = 0; j < rank; j++)
                {
                    dResult[i, j] /= det;
                }
            }

            return dResult;
        }
        /// <summary>
        /// 基本方法
        /// </summary>
        private static double DetBasicImpl(double[,] matrix)
        {
            if (matrix == null)
                throw new ArgumentNullException("matrix");
            int rowCount = matrix.GetLength(0);
            int colCount = matrix.GetLength(1);

            if (rowCount <= 0 || colCount <= 0 || rowCount != colCount)
                throw new ArgumentException("Invalid matrix.");

            int rank = rowCount;
            //basic
            if (rank == 1) return matrix[0, 0];
            // Ranks 1 and 2 return directly without enumerating permutations. Rank 2 uses ad − bc.
            if (rank == 2)
                return ((matrix[0, 0] * matrix[1, 1]) - (matrix[0, 1] * matrix[1, 0]));

            // Each yielded list supplies, for row k, the column item[k] that contributes to that
            // term.
            IEnumerable<IList<int>> totalIndice = CombinatoricHelper.Permutation(rank);
            double result = 0;
            foreach (IList<int> item in totalIndice)
            {
                int contraryOrder = GetContraryOrder(item);
                double e = 1;
                for (int k = 0; k < rank; k++)
                {
                    e *= matrix[k, item[k]];
                }
                // A term is added when the permutation's inversion count is even and subtracted
                // when it is odd. For the 3×3 identity, only [0,1,2] (0 inversions) has no zero
                // factor, so the result is 1.
                result += ((contraryOrder % 2) == 0) ? e : -e;
            }

            return result;
        }
        #endregion
    }
}
