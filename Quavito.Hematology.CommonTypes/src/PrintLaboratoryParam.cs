/*
 * Holds the three lines of header text and the logo file name printed on a report, all as
 * DataContract members. New instances start with empty text and the default logo name, and the
 * copy constructor duplicates another instance. Equality, hashing and ToString all work from the
 * same four values.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 医院参数
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class PrintLaboratoryParam
    {
        private string firstRowText = string.Empty;
        private string secondRowText = string.Empty;
        private string thirdRowText = string.Empty;
        /// <summary>
        /// Starts at defaultLogoFileName rather than empty, so a new instance names a logo before
        /// one is set. DataContractSerializer skips this initializer, so a deserialized instance
        /// whose data lacks the member keeps null.
        /// </summary>
        private string logoFileName = defaultLogoFileName;
        
        /// <summary>
        /// 默认Logo文件名称
        /// </summary>
        public const string defaultLogoFileName = "defaultLogo.png";

        /// <summary>
        /// 医院的第一行显示文字
        /// </summary>
        [DataMember]
        public string FirstRowText
        {
            get { return firstRowText; }
            set { firstRowText = value; }
        }

        /// <summary>
        /// 医院的第二行显示文字
        /// </summary>
        [DataMember]
        public string SecondRowText
        {
            get { return secondRowText; }
            set { secondRowText = value; }
        }

        /// <summary>
        /// 医院的第三行显示文字
        /// </summary>
        [DataMember]
        public string ThirdRowText
        {
            get { return thirdRowText; }
            set { thirdRowText = value; }
        }

        /// <summary>
        /// 医院Logo的文件名
        /// </summary>
        [DataMember]
        public string LogoFileName
        {
            get { return logoFileName; }
            set { logoFileName = value; }
        }

        /// <summary>
        /// 创建一个新的PrintLaboratoryParam的实例
        /// </summary>
        public PrintLaboratoryParam()
            : base()
        {
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="param">源参数</param>
        public PrintLaboratoryParam(PrintLaboratoryParam param)
        {
            // param must not be null: its properties are read without a check, so a null raises
            // NullReferenceException.
            FirstRowText = param.FirstRowText;
            SecondRowText = param.SecondRowText;
            ThirdRowText = param.ThirdRowText;
            LogoFileName = param.LogoFileName;
        }

        /// <summary>
        /// 等号运算符
        /// </summary>
        /// <param name="obj1">左操作数</param>
        /// <param name="obj2">右操作数</param>
        /// <returns>等于时返回true，否则返回false</returns>
        public static bool operator ==(PrintLaboratoryParam obj1, PrintLaboratoryParam obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="obj1">左操作数</param>
        /// <param name="obj2">右操作数</param>
        /// <returns>不等于时返回true，否则返回false</returns>
        public static bool operator !=(PrintLaboratoryParam obj1, PrintLaboratoryParam obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 是否与另一个实例相同
        /// </summary>
        /// <param name="other">另一个实例</param>
        /// <returns>相同时返回true，否则返回false</returns>
        public bool Equals(PrintLaboratoryParam other)
        {
            // A null argument gives false; otherwise all four strings must match by ordinal value.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.firstRowText == other.firstRowText
                && this.secondRowText == other.secondRowText
                && this.thirdRowText == other.thirdRowText
                && this.logoFileName == other.logoFileName;
        }

        /// <summary>
        /// 是否与另一个对象相同
        /// </summary>
        /// <param name="obj">另一个对象</param>
        /// <returns>相同时返回true，否则返回false</returns>
        public override bool Equals(object obj)
        {
            // Objects of other types become null through the as cast and so compare unequal.
            return this.Equals(obj as PrintLaboratoryParam);
        }

        /// <summary>
        /// 取哈希值的方法
        /// </summary>
        /// <returns>哈希值</returns>
        public override int GetHashCode()
        {
            // The hash comes from the ToString text, which holds all four fields, so Equal
            // instances always hash alike. Values that split differently around the semicolons,
            // such as "a;b","c" and "a","b;c", give the same text and hash yet are not Equal.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// 输出成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // The {0} slot is the semicolon separator, giving text such as
            // PrintLaboratoryParam(A;B;C;defaultLogo.png); a null field prints as empty.
            return string.Format(
                    "PrintLaboratoryParam({1}{0}{2}{0}{3}{0}{4})",
                    ";",
                    this.firstRowText,
                    this.secondRowText,
                    this.thirdRowText,
                    this.logoFileName);
        }
    }
}
