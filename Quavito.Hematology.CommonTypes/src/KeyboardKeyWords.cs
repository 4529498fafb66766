/*
 * String constants that name custom-key operations: twelve function keys, five numeric-keypad
 * operator keys, and the keypad dot and digits zero to nine. Each value is spelled exactly like
 * its constant name. Because they are const, their text is copied into every assembly that uses
 * them, so changing a value means rebuilding those callers.
 */
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 自定义键具体操作字符串
    /// </summary>
    public static class KeyboardKeyWords
    {

        #region F键

        /// <summary>
        /// Func1 to Func12 follow one pattern: "Func" plus the key number, with no padding, so
        /// Func10 is "Func10".
        /// </summary>
        public const string Func1 = "Func1";

        public const string Func2 = "Func2";

        public const string Func3 = "Func3";

        public const string Func4 = "Func4";

        public const string Func5 = "Func5";

        public const string Func6 = "Func6";

        public const string Func7 = "Func7";

        public const string Func8 = "Func8";

        public const string Func9 = "Func9";

        public const string Func10 = "Func10";

        public const string Func11 = "Func11";

        public const string Func12 = "Func12";

        #endregion


        #region 功能键

        /// <summary>
        /// These are the keypad operator keys, kept separate from the keypad digits and dot below.
        /// </summary>
        public const string NumPadBias = "NumPadBias";

        public const string NumPadStar = "NumPadStar";

        public const string NumPadMinus = "NumPadMinus";

        public const string NumPadAdd = "NumPadAdd";

        public const string NumPadEnter = "NumPadEnter";

        #endregion

        #region 数字键盘字符
        /// <summary>
        /// NumPadDot and the digits Zero to Nine make up the eleven keypad character keys.
        /// </summary>
        public const string NumPadDot = "NumPadDot";

        public const string NumPadZero = "NumPadZero";

        public const string NumPadOne = "NumPadOne";

        public const string NumPadTwo = "NumPadTwo";

        public const string NumPadThree = "NumPadThree";

        public const string NumPadFour = "NumPadFour";

        public const string NumPadFive = "NumPadFive";

        public const string NumPadSix = "NumPadSix";

        public const string NumPadSeven = "NumPadSeven";

        public const string NumPadEight = "NumPadEight";

        public const string NumPadNine = "NumPadNine";
        #endregion
    }
}
