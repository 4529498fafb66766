/*
 * Base class for property-grid drop-down converters. ConvertTo turns a value into its display text
 * by its position in the value list, and ConvertFrom scans the same list for a matching text.
 * GetStandardValues supplies the list, and it is exclusive, so only listed values can be chosen.
 * Values and ItemSource are read again on every call.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 属性窗口中以下拉选项显示的值转换器。Values与ItemSource按位置一一对应；
    /// 未给出Values时取属性枚举类型的全部值，未给出显示文本时显示值本身的名称。
    /// </summary>
    public abstract class SelectItemTypeConvertor : TypeConverter
    {
        protected abstract string[] ItemSource { get; }

        protected virtual Array Values
        {
            get { return null; }
        }

        private Array GetValues(ITypeDescriptorContext context, object value)
        {
            // Values from a subclass take priority even when they do not match the property's
            // type.
            if (Values != null)
            {
                return Values;
            }
            // The type is taken from the value first, then from the property being edited; with no
            // enum type and no Values the list is empty.
            Type type = value != null ? value.GetType()
                : (context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null);
            return (type != null && type.IsEnum) ? Enum.GetValues(type) : new object[0];
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                Array values = GetValues(context, null);
                string[] items = ItemSource;
                for (int i = 0; i < values.Length; i++)
                {
                    object item = values.GetValue(i);
                    // Example: if DashStyleConverter.Names had only 3 entries, Dot at index 4
                    // would be matched and shown as "Dot".
                    string display = (items != null && i < items.Length) ? items[i] : item.ToString();
                    if (display == text)
                    {
                        return item;
                    }
                }
            }
            // Text that matches nothing falls through to TypeConverter.ConvertFrom, which throws
            // NotSupportedException for strings.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null)
            {
                // IndexOf compares with Equals, so boxed enum values match; a value not in the
                // list is shown by ToString.
                int index = Array.IndexOf(GetValues(context, value), value);
                string[] items = ItemSource;
                return (index >= 0 && items != null && index < items.Length) ? items[index] : value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(GetValues(context, null));
        }
    }
}
