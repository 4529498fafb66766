/*
 * Enumerations naming the kinds of widget a control set can hold, the visual states a widget can
 * be in, and whether a list box allows one or several selections.
 */
namespace Quavito.Hematology.CustomControls.Common
{
    #region 控件类型
    public enum ControlType
    {
        StaticText,
        Button,
        CheckBox,
        RadioButton,
        ComboBox,
        Slider,
        SliderH,
        ListBox,
        EditBox,
        Scrollbar
    }
    #endregion

    #region 控件状态
    public enum ControlState
    {
        Normal,
        Disabled,
        Hidden,
        Focus,
        MouseOver,
        Pressed,
        /// <summary>
        /// LastState follows the six states above and, at value 6, equals their count.
        /// </summary>
        LastState
    }
    #endregion

    #region ListBox多选方式
    public enum ListBoxStyle
    {
        SingleSelection,
        Multiselection
    }
    #endregion
}
