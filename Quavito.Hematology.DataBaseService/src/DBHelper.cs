/*
 * Static argument guards that throw ArgumentNullException carrying the parameter name, plus
 * conversions between an int and its four BitConverter bytes in the machine's byte order.
 */
using System;

namespace Quavito.Hematology.DataBaseService
{
    public static class DBHelper
    {
        ///<summary>判断传入的参数是否空值
        ///</summary>
        ///<param name="data">参数的值 </param>
        ///<param name="parameterName">参数名</param>
        ///<exception cref="System.ArgumentNullException">当参数为空时抛出</exception>
        public static void AssertParameterIsNotNull(object data, string parameterName)
        {
            if (data == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
        ///<summary>判断传入的参数是否空字符串
        ///</summary>
        ///<param name="str">参数的值 </param>
        ///<param name="parameterName">参数名</param>
        public static void AssertStringIsNotNullOrEmpty(string str, string parameterName)
        {
            // An empty string is also reported with ArgumentNullException rather than
            // ArgumentException, so callers catching by type see one exception for both cases.
            if (string.IsNullOrEmpty(str))
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        ///<summary>将整数转换为字节数组
        ///</summary>
        ///<param name="data">整数值 </param>
        public static byte[] IntToByte(int data)
        {
            // Always four bytes in the machine's order; on a little-endian machine 1 becomes {1,
            // 0, 0, 0}, and ByteToIntegalData turns that back into 1.
            return BitConverter.GetBytes(data);
        }

        ///<summary>将字节数组转换为整形值
        ///</summary>
        ///<param name="buf"> 转换得到整形的字节数组</param>
        public static int ByteToIntegalData(byte[] buf)
        {
            if (buf == null)
            {
                throw new ArgumentNullException("buf");
            }
            // Reads only the first four bytes and ignores any beyond them; an array shorter than
            // four makes BitConverter throw ArgumentException.
            return BitConverter.ToInt32(buf, 0);
        }
    }
}
