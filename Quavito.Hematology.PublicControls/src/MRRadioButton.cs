/*
 * A radio button of the control library that adds no behavior to RadioButton.
 */
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 单选按钮
    /// </summary>
    public class MRRadioButton : RadioButton
    {
        public MRRadioButton()
            : base()
        {
        }
    }
}
