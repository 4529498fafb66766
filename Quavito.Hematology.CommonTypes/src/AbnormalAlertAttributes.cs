/*
 * Defines attribute classes that attach metadata to fields: an alert category, a display string, a
 * display resource id with its groups and measure-error flag, a native alert code, and a test
 * type. Each one keeps the value passed to its constructor in a private field and exposes it
 * through a getter. IsMeasureError is the only value that can change after construction, which
 * lets usages set it as a named argument. AbnormalAlertAttribute builds on the public
 * DisplayIdsAttribute and adds the groups.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 机器警告信息类型
    /// </summary>
    class AbnormalAlertTypeAttribute : Attribute
    {
        private AbnormalAlertType alertType;
        /// <summary>
        /// With no AttributeUsage on the class, the defaults apply: it can go on any target, once
        /// per element.
        /// </summary>
        public AbnormalAlertTypeAttribute(AbnormalAlertType srcAlertType) 
        {
            this.alertType = srcAlertType;
        }
        public AbnormalAlertType AlertType
        {
            get { return this.alertType; }
        }
    }

    /// <summary>
    /// 机器警告信息显示字符
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class AbnormalAlertTypeStrAttribute: Attribute
    {
        /// <summary>
        /// The constructor replaces this string.Empty default with whatever it is given, null
        /// included.
        /// </summary>
        private string displayStr = string.Empty;
        public AbnormalAlertTypeStrAttribute(string srcStr)
        {
            this.displayStr = srcStr;
        }
        public string DisplayStr
        {
            get { return this.displayStr; }
        }
    }

    /// <summary>
    /// 用于显示名称的属性定义基类
    /// </summary>
    public class DisplayIdsAttribute : Attribute
    {
        private string displayIds;
        public DisplayIdsAttribute(string ids)
        {
            this.displayIds = ids;
        }
        public string DisplayIds
        {
            get
            {
                return this.displayIds;
            }
        }
    }

    /// <summary>
    /// 仪器警告信息
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class AbnormalAlertAttribute : DisplayIdsAttribute
    {
        private Group[] groups;
        /// <summary>
        /// Defaults to false; usages turn it on with the named argument IsMeasureError = true.
        /// </summary>
        private bool isMeasureError = false;
        /// <summary>
        /// Because of params, usages can list groups directly or pass an array such as new[] {
        /// Group.Crp }. The array is stored as given, not copied.
        /// </summary>
        public AbnormalAlertAttribute(string srcIds, params Group[] srcGroups)
            : base(srcIds)
        {
            this.groups = srcGroups;
        }

        public bool IsMeasureError
        {
            get { return this.isMeasureError; }
            set { this.isMeasureError = value; }
        }

        public Group[] Groups
        {
            get 
            {
                return this.groups;
            }
        }
    }

    /// <summary>
    /// Native通信层通用警告信息类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class NativeDataTransCommonAlertAttribute : Attribute
    {
        private Libcommport.DataTransNativeMethods.AbnormalType nativeAlert;

        public NativeDataTransCommonAlertAttribute(Libcommport.DataTransNativeMethods.AbnormalType srcNativeAlert) 
        {
            this.nativeAlert = srcNativeAlert;
        }

        public Libcommport.DataTransNativeMethods.AbnormalType NativeAlert 
        {
            get 
            {
                return this.nativeAlert;
            }
        }
    }

    /// <summary>
    /// 报警对应分组的检测模式
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class AlertGroupTestTypeAttribute : Attribute
    {
        private TestType groupTestType;

        public AlertGroupTestTypeAttribute(TestType srcTestType)
        {
            this.groupTestType = srcTestType;
        }

        public TestType GroupTestType
        {
            get
            {
                return this.groupTestType;
            }
        }
    }
}
