/*
 * Holds the description of one sample tab: its SampleTabType, name, display text, the Type of
 * panel it shows, and a visibility flag. The values are set and read only through plain
 * properties, with no checks, and ToString reports only the tab type.
 */
using System;
using System.Globalization;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    class SampleTabItemTag
    {
        #region 成员变量        
        string name = string.Empty;
        string text = string.Empty;
        /// <summary>
        /// A new tag defaults to the Today tab type until Type is assigned.
        /// </summary>
        SampleTabType type = SampleTabType.Today;
        Type panelType;
        bool hiddenFromNormalUser = false;
        #endregion 成员变量

        #region 属性  
      
        public SampleTabType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public string Text
        {
            get { return text; }
            set { text = value; }
        }


        public Type PanelType
        {
            get { return panelType; }
            set { panelType = value; }
        }

        /// <summary>
        /// IsOnShow reads and writes the hiddenFromNormalUser field, which starts as false.
        /// </summary>
        public Boolean IsOnShow
        {
            get { return hiddenFromNormalUser; }
            set { hiddenFromNormalUser = value; }
        }
        #endregion 属性

        #region 重写公共方法
        public override string ToString()
        {
            // This gives text such as "SampleTabItemTag(type=Today)", formatted with the current
            // culture.
            return string.Format(CultureInfo.CurrentCulture, "SampleTabItemTag(type={0})", type);
        }
        #endregion 重写公共方法
    }
}
