/*
 * Exposes keyboard key names as readonly string fields on one shared object: function keys Func1
 * to Func12 and the numeric keypad keys. Every field's value is the same text as its name. Code
 * can therefore compare against, say, Instance.NumPadEnter instead of writing the literal.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 键盘快捷键名称常量提供类
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class KeyboardKeyWordsProvider
    {
        /// <summary>
        /// Private, so ordinary code cannot build a second object and must go through Instance.
        /// </summary>
        private KeyboardKeyWordsProvider() { }

        /// <summary>
        /// Returns the object made by the static initializer; every call yields the same reference.
        /// </summary>
        public static KeyboardKeyWordsProvider Instance { get { return instance; } }

        /// <summary>
        /// The field initializers set all the readonly strings before this object is stored. After
        /// construction, ordinary code cannot change their values.
        /// </summary>
        private static KeyboardKeyWordsProvider instance = new KeyboardKeyWordsProvider();

        /// <summary>
        /// 键盘先关键字
        /// </summary>
        [DataMember]
        public readonly string Func1 = "Func1";
        /// <summary>
        /// Func2 through Func12 follow the same rule as Func1: the value equals the field name.
        /// </summary>
        [DataMember]
        public readonly string Func2 = "Func2";
        [DataMember]
        public readonly string Func3 = "Func3";
        [DataMember]
        public readonly string Func4 = "Func4";
        [DataMember]
        public readonly string Func5 = "Func5";
        [DataMember]
        public readonly string Func6 = "Func6";
        [DataMember]
        public readonly string Func7 = "Func7";
        [DataMember]
        public readonly string Func8 = "Func8";
        [DataMember]
        public readonly string Func9 = "Func9";
        [DataMember]
        public readonly string Func10 = "Func10";
        [DataMember]
        public readonly string Func11 = "Func11";
        [DataMember]
        public readonly string Func12 = "Func12";
        /// <summary>
        /// The keypad names start here; each keeps the NumPad prefix in its value as well as in its
        /// name.
        /// </summary>
        [DataMember]
        public readonly string NumPadBias = "NumPadBias";
        [DataMember]
        public readonly string NumPadStar = "NumPadStar";
        [DataMember]
        public readonly string NumPadMinus = "NumPadMinus";
        [DataMember]
        public readonly string NumPadAdd = "NumPadAdd";
        [DataMember]
        public readonly string NumPadEnter = "NumPadEnter";
        [DataMember]
        public readonly string NumPadDot = "NumPadDot";
        /// <summary>
        /// The keypad digits are spelled out as words, NumPadZero through NumPadNine, ten names in
        /// all.
        /// </summary>
        [DataMember]
        public readonly string NumPadZero = "NumPadZero";
        [DataMember]
        public readonly string NumPadOne = "NumPadOne";
        [DataMember]
        public readonly string NumPadTwo = "NumPadTwo";
        [DataMember]
        public readonly string NumPadThree = "NumPadThree";
        [DataMember]
        public readonly string NumPadFour = "NumPadFour";
        [DataMember]
        public readonly string NumPadFive = "NumPadFive";
        [DataMember]
        public readonly string NumPadSix = "NumPadSix";
        [DataMember]
        public readonly string NumPadSeven = "NumPadSeven";
        [DataMember]
        public readonly string NumPadEight = "NumPadEight";
        [DataMember]
        public readonly string NumPadNine = "NumPadNine";
    }
}
