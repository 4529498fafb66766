using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 属性窗口显示的一项：显示名、分类、说明，值读写目标对象上同名的成员
    /// </summary>
    public class CustomProperty
    {
        private string name;
        private string[] propertyNames;
        private Type type;
        private object defaultValue;
        private bool isReadOnly;
        private bool isBrowsable = true;
        private string category;
        private string description;
        private object objectSource;
        private Type converterOrEditor;

        public CustomProperty(string name, string propertyName, string category, string description, object objectSource)
            : this(name, propertyName, category, description, objectSource, null)
        {
        }

        /// <summary>
        /// converterOrEditor为TypeConverter或UITypeEditor的派生类
        /// </summary>
        public CustomProperty(string name, string propertyName, string category, string description, object objectSource,
            Type converterOrEditor)
        {
            this.name = name;
            this.propertyNames = new string[] { propertyName };
            this.category = category;
            this.description = description;
            this.objectSource = objectSource;
            this.converterOrEditor = converterOrEditor;
            PropertyInfo pi = objectSource.GetType().GetProperty(propertyName);
            this.type = pi != null ? pi.PropertyType : typeof(object);
            this.isReadOnly = pi == null || !pi.CanWrite;
        }

        /// <summary>
        /// propertyNames的每个成员取同一个值
        /// </summary>
        public CustomProperty(string name, string[] propertyNames, Type type, object defaultValue, object value,
            bool isReadOnly, bool isBrowsable, string category, string description, object objectSource)
        {
            this.name = name;
            this.propertyNames = propertyNames;
            this.type = type;
            this.defaultValue = defaultValue;
            this.isReadOnly = isReadOnly;
            this.isBrowsable = isBrowsable;
            this.category = category;
            this.description = description;
            this.objectSource = objectSource;
        }

        public string Name { get { return name; } }
        public Type Type { get { return type; } }
        public bool IsReadOnly { get { return isReadOnly; } }
        public bool IsBrowsable { get { return isBrowsable; } }
        public string Category { get { return category; } }
        public string Description { get { return description; } }
        public Type ConverterOrEditor { get { return converterOrEditor; } }

        public object Value
        {
            get
            {
                PropertyInfo pi = objectSource.GetType().GetProperty(propertyNames[0]);
                return pi != null ? pi.GetValue(objectSource, null) : defaultValue;
            }
            set
            {
                foreach (string propertyName in propertyNames)
                {
                    PropertyInfo pi = objectSource.GetType().GetProperty(propertyName);
                    if (pi != null && pi.CanWrite)
                    {
                        pi.SetValue(objectSource, value, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 属性窗口的对象：每个CustomProperty为一个属性
    /// </summary>
    public class CustomPropertyCollection : CollectionBase, ICustomTypeDescriptor
    {
        public int Add(CustomProperty value)
        {
            return List.Add(value);
        }

        public CustomProperty this[int index]
        {
            get { return (CustomProperty)List[index]; }
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] pds = new PropertyDescriptor[Count];
            for (int i = 0; i < Count; i++)
            {
                pds[i] = new CustomPropertyDescriptor(this[i]);
            }
            return new PropertyDescriptorCollection(pds);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }

    class CustomPropertyDescriptor : PropertyDescriptor
    {
        private CustomProperty property;

        public CustomPropertyDescriptor(CustomProperty property)
            : base(property.Name, new Attribute[] { new CategoryAttribute(property.Category),
                new DescriptionAttribute(property.Description), new BrowsableAttribute(property.IsBrowsable) })
        {
            this.property = property;
        }

        public override Type ComponentType { get { return typeof(CustomPropertyCollection); } }
        public override bool IsReadOnly { get { return property.IsReadOnly; } }
        public override Type PropertyType { get { return property.Type; } }
        public override bool CanResetValue(object component) { return false; }
        public override object GetValue(object component) { return property.Value; }
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) { property.Value = value; }
        public override bool ShouldSerializeValue(object component) { return false; }

        public override TypeConverter Converter
        {
            get
            {
                Type t = property.ConverterOrEditor;
                if (t == null || !typeof(TypeConverter).IsAssignableFrom(t))
                {
                    return base.Converter;
                }
                // EnumConverter等需要属性类型
                ConstructorInfo ci = t.GetConstructor(new Type[] { typeof(Type) });
                return (TypeConverter)(ci != null ? ci.Invoke(new object[] { property.Type }) : Activator.CreateInstance(t));
            }
        }

        public override object GetEditor(Type editorBaseType)
        {
            Type t = property.ConverterOrEditor;
            if (t != null && typeof(UITypeEditor).IsAssignableFrom(t))
            {
                return Activator.CreateInstance(t);
            }
            return base.GetEditor(editorBaseType);
        }
    }
}
