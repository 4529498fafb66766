/*
 * Two internal event-argument classes carry field-level notifications between controls.
 * CedeFocusEventArgs holds a field index plus an action, direction and selection style, and
 * TextChangedEventArgs holds a field index plus the new text. Both are plain property bags with no
 * validation or logic, so a handler reads back exactly what the raiser stored.
 */
#region Using Directives
using System;
#endregion
namespace Quavito.Hematology.PublicControls
{
    #region CedeFocusEventArgs
    /// <summary>
    /// CedeFocusEventArgs类资料
    /// </summary>
    /// <remarks>
    /// 焦点事件区域
    /// </remarks>
    class CedeFocusEventArgs : EventArgs
    {
        #region 字段
        /// <summary>
        /// Defaults to 0, so an args object whose raiser never sets FieldIndex reports the first
        /// field.
        /// </summary>
        private int fieldIndex      = 0;
        /// <summary>
        /// These three fields have no initializer, so each holds its enum's default value until the
        /// raiser assigns a style.
        /// </summary>
        private ActionStyle actionstyle;
        private DirectionStyle directionstyle;
        private SelectionStyle selectionstyle;
        #endregion

        #region 属性
        /// <summary>
        ///  取索引位置
        /// </summary>
        public int FieldIndex
        {
            get
            {
                return fieldIndex;
            }
            set
            {
                fieldIndex = value;
            }
        }
        public ActionStyle ActionStyle
        {
            get
            {
                return actionstyle;
            }
            set
            {
                actionstyle = value;
            }
        }
        public DirectionStyle DirectionStyle
        {
            get
            {
                return directionstyle;
            }
            set
            {
                directionstyle = value;
            }
        }
        public SelectionStyle SelectionStyle
        {
            get
            {
                return selectionstyle;
            }
            set
            {
                selectionstyle = value;
            }
        }
        #endregion
    }
    #endregion

    #region TextChangedEventArgs
    /// <summary>
    /// TextChangedEventArgs类资料
    /// </summary>
    /// <remarks>
    /// 文本改变事件区域
    /// </remarks>
    class TextChangedEventArgs : EventArgs
    {
        #region 字段
        private int fieldIndex   = 0;
        /// <summary>
        /// Starts null and the setter accepts anything, so handlers must allow for a null Text.
        /// </summary>
        private string text;
        #endregion

        #region 属性
        public int FieldIndex
        {
            get
            {
                return fieldIndex;
            }
            set
            {
                fieldIndex = value;
            }
        }
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        #endregion
    }
    #endregion

}
