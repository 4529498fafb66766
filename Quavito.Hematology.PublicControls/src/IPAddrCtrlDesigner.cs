/*
 * Tells the Windows Forms designer how an IPAddrCtrl may be resized and where it snaps. When the
 * control's AutoHeight is on, only horizontal resize handles are offered. A baseline snap line
 * taken from the control's Baseline is added to the standard snap lines.
 */
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Collections;

namespace Quavito.Hematology.PublicControls
{
    internal class IPAddrCtrlDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                IPAddrCtrl ctrl = (IPAddrCtrl)this.Control;
                // With AutoHeight on, the height is left to the control, so only left and right
                // sizing is allowed; otherwise all four edges can be dragged.
                return ctrl.AutoHeight ?
                    SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.LeftSizeable | SelectionRules.RightSizeable
                  : SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable
                        | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
            }
        }

        public override IList SnapLines
        {
            get
            {
                IPAddrCtrl ctrl = (IPAddrCtrl)this.Control;
                IList lst = base.SnapLines;
                
                // Lets the designer line this control up with other controls' text baselines.
                lst.Add(new SnapLine(SnapLineType.Baseline, ctrl.Baseline));

                return lst;
            }
        }

    }
}
