using System;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 参数选择控件所使用的选择项类型。该类型只包含要筛选的参数名称。
    /// </summary>
    internal class ParameterSelectionItem : ICollectionSelectionControlItem
    {
        /// <summary>
        /// Never null once constructed, because the constructor rejects null; the literal
        /// "SplitLine" in this field marks a separator entry rather than a real column.
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// 构造方法。
        /// </summary>
        /// <param name="srcName">结果集列名。</param>
        public ParameterSelectionItem(string srcName)
        {
            // Rejecting null here lets Name and ToString compare the name without null checks.
            if (srcName == null)
            {
                throw new ArgumentNullException("srcName");
            }

            name = srcName;
        }

        /// <summary>
        /// 结果集的列名。
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        public override string ToString()
        {
            string splitLineName = "------------------------";

            // The sentinel "SplitLine" is shown as a row of dashes; any other name goes through
            // DataDictionary.GetParamNameExtension for its display text.
            return name == "SplitLine" ? splitLineName : DataDictionary.GetParamNameExtension(name);
        }
    }

    /// <summary>
    /// Extends CollectionSelectionControl with separator entries: it supplies ready-made button
    /// items and gives separator rows their own delete path and cell formatting.
    /// </summary>
    internal class ParameterSelectionCtrl : CollectionSelectionControl
    {
        /// <summary>
        /// “增加”按钮对象。
        /// </summary>
        public static CollectionSelectionControlButtonItem AddParameterButtonItem
        {
            get
            {
                // Each read of this property builds a new button item, so two reads never return
                // the same instance.
                return new CollectionSelectionControlButtonItem(
                    ResManager.GetStrOrId("IDS_TABLEREVIEW_ADD"),
                    ResManager.GetStrOrId("IDS_TABLEREVIEW_ADD_TIPS"),
                    new Action<CollectionSelectionControl>(CollectionSelectionControl.AddSelection));
            }
        }

        /// <summary>
        /// “增加分割线”按钮。
        /// </summary>
        public static CollectionSelectionControlButtonItem AddSplitLineButtonItem
        {
            get
            {
                // Reuses the base control's list handling but wires in AddSplitLine, which is
                // defined in this class.
                return new CollectionSelectionControlButtonItem(
                    ResManager.GetStrOrId("IDS_GRAPHREVIEW_SEPARATOR"),
                    ResManager.GetStrOrId("IDS_GRAPHREVIEW_SEPARATOR_TIPS"),
                    new Action<CollectionSelectionControl>(AddSplitLine));
            }
        }

        /// <summary>
        /// “删除”按钮对象。
        /// </summary>
        public static CollectionSelectionControlButtonItem DeleteParameterButtonItem
        {
            get
            {
                // This button passes an empty tooltip string, unlike the other three.
                return new CollectionSelectionControlButtonItem(
                    ResManager.GetStrOrId("IDS_DELETE"),
                    string.Empty,
                    new Action<CollectionSelectionControl>(DeleteParameterItem));
            }
        }

        /// <summary>
        /// “插入”按钮对象。
        /// </summary>
        public static CollectionSelectionControlButtonItem InsertParameterButtonItem
        {
            get
            {
                return new CollectionSelectionControlButtonItem(
                    ResManager.GetStrOrId("IDS_BUTTONTEXT_INSERT"),
                    ResManager.GetStrOrId("IDS_BUTTONTEXT_INSERT_TIPS"),
                    new Action<CollectionSelectionControl>(CollectionSelectionControl.InsertSelection));
            }
        }

        /// <summary>
        /// Both grids share one formatting routine so separator rows look the same in the
        /// alternatives list and the selected list.
        /// </summary>
        protected override void OnDgvAlternativesCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DoOnDgvCellFormatting(sender, e);
        }

        protected override void OnDgvSelectedCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DoOnDgvCellFormatting(sender, e);
        }

        private static void AddSplitLine(CollectionSelectionControl ctrl)
        {
            int curSelectionIndex = ctrl.GetCurrentSelectionIndex();

            // A negative index leaves the list unchanged, so nothing is added when
            // GetCurrentSelectionIndex returns a negative value.
            if (curSelectionIndex >= 0)
            {
                var splitLineItem = new ParameterSelectionItem("SplitLine");
                // The separator goes just below the current entry: with the selection at index 2,
                // it is inserted at index 3.
                ctrl.InsertToIndex(splitLineItem, curSelectionIndex + 1);
            }
        }

        private static void DeleteParameterItem(CollectionSelectionControl ctrl)
        {
            ICollectionSelectionControlItem curSelection = ctrl.GetCurrentSelection();
            ParameterSelectionItem parameter = curSelection as ParameterSelectionItem;
            // An empty selection or an item of another type gets an empty name, so it takes the
            // RemoveSelection branch.
            var paramName = parameter == null ? string.Empty : parameter.Name;

            bool isSplitLine = paramName == "SplitLine";

            // Separators are not real parameters, so they go through DiscardSelection while every
            // other item goes through RemoveSelection.
            if (isSplitLine)
            {
                ctrl.DiscardSelection();
            }
            else
            {
                ctrl.RemoveSelection();
            }
        }

        private void DoOnDgvCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var item = e.Value as ParameterSelectionItem;

            // The "SplitLine" test must match the literal used by AddSplitLine and
            // ParameterSelectionItem.ToString, or separators lose this formatting.
            if (item != null && item.Name == "SplitLine")
            {
                // NotSet clears the cell's own wrap setting so the dashed separator text takes its
                // wrap mode from the inherited style.
                e.CellStyle.WrapMode = DataGridViewTriState.NotSet;  // Product Defect #4606871 : Dmu报告编辑器，名词为分割线时，文字不要跨行显示。
            }
        }
    }
}
