/*
 * A settings object for the advanced text box behaviour: decimal digits, input type, copy and
 * paste, value range, trimming, caret, wheel and arrow-key handling, and extra allowed characters.
 * Each field initializer matches its property's DefaultValue attribute, so the designer can tell
 * unchanged values apart. DecimalDigits is the only property that checks its input. Clone copies
 * every field, and gives the copy its own AllowInputChars array.
 */
using System;
using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    public class MRTextBoxAdvancedProperty : ICloneable
    {
        #region FIELD

        /// <summary>
        /// Kept equal to the DefaultValue(5) attribute on DecimalDigits; changing one without the
        /// other breaks designer default detection.
        /// </summary>
        private int decimalDigits = 5;

        private bool allowCopy = true;
        private bool allowPaste = true;

        private InputControl inputType = InputControl.None;

        private bool dispatchMouseWheelMsgOnMultiline = false;

        /// <summary>
        /// 文字是否显示不完整.
        /// </summary>
        private bool isTruncate = false;

        /// <summary>
        /// Range bounds; no setter checks that the minimum stays below the maximum.
        /// </summary>
        private double maxvalue = 50000;
        private double minvalue = -50000;

        private TrimMode trim = TrimMode.Both;

        private bool hideCaret = false;

        private bool handleUpDownAsCmdKey = false;
        /// <summary>
        /// Starts as an empty array rather than null, but the setter accepts null and Clone keeps
        /// it null.
        /// </summary>
        private char[] allowInputChars = new char[0];

        #endregion

        #region PROPERTY

        /// <summary>
        /// 设置/获取允许的小数位数.
        /// </summary>
        [DefaultValue(5)]
        public int DecimalDigits
        {
            get
            {
                return decimalDigits;
            }
            set
            {
                // Negative values are clamped rather than rejected. For example, setting -3 stores
                // 0.
                if (value < 0)
                {
                    decimalDigits = 0;
                }
                else
                {
                    decimalDigits = value;
                }

            }
        }

        /// <summary>
        /// 设置/获取输入的内容控制的类型.
        /// </summary>
        [DefaultValue(InputControl.None)]
        public InputControl InputType
        {
            get
            {
                return inputType;
            }
            set
            {
                inputType = value;
            }
        }

        /// <summary>
        /// 设置/获取是否允许复制的功能.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowCopy
        {
            get
            {
                return allowCopy;
            }
            set
            {
                allowCopy = value;
            }
        }

        /// <summary>
        /// 设置/获取是否允许粘贴的功能.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowPaste
        {
            get
            {
                return allowPaste;
            }
            set
            {
                allowPaste = value;
            }
        }

        /// <summary>
        /// 设置/获取允许的最大值.
        /// </summary>
        [DefaultValue(50000.0)]
        public double Maxvalue
        {
            get { return maxvalue; }
            // Any double is accepted here, including a value below Minvalue.
            set { maxvalue = value; }
        }

        /// <summary>
        /// 设置/获取允许的最小值.
        /// </summary>
        [DefaultValue(-50000.0)]
        public double Minvalue
        {
            get { return minvalue; }
            set { minvalue = value; }
        }

        /// <summary>
        /// 设置/获取自动除去前后空格.
        /// </summary>
        [DefaultValue(TrimMode.Both)]
        public TrimMode Trim
        {
            get { return trim; }
            set { trim = value; }
        }

        /// <summary>
        /// 设置/获取是否将鼠标滚轮消息传递给父类.
        /// </summary>
        [DefaultValue(false)]
        public bool DispatchMouseWheelMsgOnMultiline
        {
            get { return dispatchMouseWheelMsgOnMultiline; }
            set { dispatchMouseWheelMsgOnMultiline = value; }
        }

        /// <summary>
        /// Caret visibility flag, stored only; whoever reads it decides how it is used.
        /// </summary>
        [DefaultValue(false)]
        public bool HideCaret
        {
            get
            {
                return hideCaret;
            }
            set
            {
                hideCaret = value;
            }
        }

        [DefaultValue(false)]
        public bool IsTruncate
        {
            get
            {
                return isTruncate;
            }
            set
            {
                isTruncate = value;
            }
        }

        /// <summary>
        /// Stored only; nothing in this class reads the value.
        /// </summary>
        [DefaultValue(false)]
        public bool HandleUpDownAsCmdKey
        {
            get { return handleUpDownAsCmdKey; }
            set { handleUpDownAsCmdKey = value; }
        }

        /// <summary>
        /// 获取或设置控件允许输入的自定义字符.
        /// </summary>
        [DefaultValue(new char[] { })]
        public char[] AllowInputChars
        {
            // Returns the stored array itself, so changing its elements changes this object and
            // anything sharing the array.
            get
            {
                return allowInputChars;
            }
            set
            {
                allowInputChars = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Field-by-field copy that bypasses the setters, so values are copied exactly as stored.
        /// </summary>
        public object Clone()
        {
            MRTextBoxAdvancedProperty property = new MRTextBoxAdvancedProperty();
            property.allowCopy = this.allowCopy;
            property.allowPaste = this.allowPaste;
            property.decimalDigits = this.decimalDigits;
            property.dispatchMouseWheelMsgOnMultiline = this.dispatchMouseWheelMsgOnMultiline;
            property.hideCaret = this.hideCaret;
            property.inputType = this.inputType;
            property.maxvalue = this.maxvalue;
            property.minvalue = this.minvalue;
            property.trim = this.trim;
            property.isTruncate = this.isTruncate;
            property.handleUpDownAsCmdKey = this.handleUpDownAsCmdKey;
            // Array.Clone makes a new array, so editing the copy's characters does not affect the
            // original.
            property.allowInputChars = this.allowInputChars == null ? null : (char[])this.allowInputChars.Clone();
            return property;
        }
        #endregion
    }
}
