using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Command bar of the rule setup screen; its items are <see cref="RuleCommandBarItem"/>s.
    /// </summary>
    public class RuleCommandBar : MRCommandBar
    {
        protected override MRCommandBarItem CreateCommandBarItem()
        {
            return new RuleCommandBarItem();
        }

        protected override MRCommandBarItem CreateCommandBarItem(Control control)
        {
            return new RuleCommandBarItem(control);
        }
    }

    /// <summary>
    /// An item of the rule setup command bar, hosting a check box, combo box or button.
    /// </summary>
    public class RuleCommandBarItem : MRCommandBarItem
    {
        public RuleCommandBarItem()
        {
        }

        public RuleCommandBarItem(Control control)
            : base(control)
        {
        }
    }
}
