/*
 * Four two-item drop-down menus built on ViewAssitStripDropDownBase, for view type, custom detail
 * view, print mode and result transmission. Each constructor tags its two LabXpertMenuItem fields
 * with a ViewDropDownMenuTag holding a language ID and adds them to MenuItems in display order.
 * Only after both are added does it call InitDropDown. OnMenuItemClick hides the drop-down,
 * compares the sender with the two fields and raises the matching public event. Three classes send
 * any sender other than the first item to the second event, while CommTypeStripDropDown checks
 * both items explicitly.
 */
using Quavito.Hematology.PublicControls;
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;

namespace LabXpertDmuClient
{
    public class ViewTypeStripDropDown : ViewAssitStripDropDownBase
    {
        /// <summary>
        /// The items are created together with the drop-down, so the getters never return null and
        /// the references compared in OnMenuItemClick never change.
        /// </summary>
        LabXpertMenuItem listViewMenu = new LabXpertMenuItem();
        LabXpertMenuItem detailViewMenu = new LabXpertMenuItem();

        public event EventHandler ListViewItemClick;
        public event EventHandler DetailViewItemClick;

        /// <summary>
        /// 列表视图
        /// </summary>
        public LabXpertMenuItem ListViewMenu
        {
            get { return listViewMenu; }
        }

        /// <summary>
        /// 详细视图
        /// </summary>
        public LabXpertMenuItem DetailViewMenu
        {
            get { return detailViewMenu; }
        }

        public ViewTypeStripDropDown()
        {
            //语言ID设置
            listViewMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_LIST_TABLE_VIEW" };
            detailViewMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_LIST_DETAIL_VIEW" };

            // The order of adding sets the order of the items in MenuItems; InitDropDown runs
            // after both are in.
            MenuItems.Add(listViewMenu);
            MenuItems.Add(detailViewMenu);

            this.InitDropDown();
        }


        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            // Hiding first means the menu is already closed when the subscriber's handler runs.
            base.Hide();

            LabXpertMenuItem controlItem = sender as LabXpertMenuItem;
            // Any sender that is not listViewMenu, including a sender that is not a
            // LabXpertMenuItem and so becomes null, raises DetailViewItemClick.
            EventHandler hander = controlItem == listViewMenu ? ListViewItemClick : DetailViewItemClick;

            // The delegate is copied to a local and null-checked, so nothing is raised when there
            // are no subscribers.
            if (hander != null)
                hander(sender, e);
        }
    }

    /// <summary>
    /// 自定义详细样本视图
    /// </summary>
    public class ViewCustomStripDropDown : ViewAssitStripDropDownBase
    {
        LabXpertMenuItem customizeDetailViewMenu = new LabXpertMenuItem();
        LabXpertMenuItem recoverDefaultDetailViewMenu = new LabXpertMenuItem();

        public event EventHandler CustomizeDetailViewItemClick;
        public event EventHandler RecoverDefaultDetailViewItemClick;

        public LabXpertMenuItem CustomizeDetailViewMenu
        {
            get { return customizeDetailViewMenu; }
        }

        public LabXpertMenuItem RecoverDefaultDetailView
        {
            get { return recoverDefaultDetailViewMenu; }
        }

        /// <summary>
        /// 自定义详细样本视图
        /// </summary>
        public ViewCustomStripDropDown()
        {
            //语言ID设置
            customizeDetailViewMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_SAMPLE_DETAIL_CUSTOM" };
            recoverDefaultDetailViewMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_RESTORE_DEFAULT" };

            MenuItems.Add(customizeDetailViewMenu);
            MenuItems.Add(recoverDefaultDetailViewMenu);

            this.InitDropDown();
        }


        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            base.Hide();

            LabXpertMenuItem controlItem = sender as LabXpertMenuItem;
            // Any sender other than customizeDetailViewMenu raises
            // RecoverDefaultDetailViewItemClick.
            EventHandler hander = controlItem == customizeDetailViewMenu ? CustomizeDetailViewItemClick : RecoverDefaultDetailViewItemClick;

            if (hander != null)
                hander(sender, e);
        }

    }

    //结果打印模式
    public class PrintTypeStripDropDown : ViewAssitStripDropDownBase
    {
        LabXpertMenuItem printAllMenu = new LabXpertMenuItem();
        LabXpertMenuItem printCustomMenu = new LabXpertMenuItem();

        public event EventHandler PrintAllItemClick;
        public event EventHandler PrintCustomItemClick;

        public LabXpertMenuItem PrintAllMenu
        {
            get { return printAllMenu; }
        }

        public LabXpertMenuItem PrintCustomMenu
        {
            get { return printCustomMenu; }
        }


        /// <summary>
        /// 打印模式
        /// </summary>
        public PrintTypeStripDropDown()
        {
            //语言ID设置
            printAllMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_CUSTOM_PRINT_ALL_PARAMS" };
            printCustomMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_CUSTOM_PRINT_CUSTOM_PARAMS" };


            MenuItems.Add(printAllMenu);
            MenuItems.Add(printCustomMenu);

            this.InitDropDown();
        }


        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            base.Hide();

            LabXpertMenuItem controlItem = sender as LabXpertMenuItem;
            // Any sender other than printAllMenu raises PrintCustomItemClick.
            EventHandler hander = controlItem == printAllMenu ? PrintAllItemClick : PrintCustomItemClick;

            if (hander != null)
                hander(sender, e);
        }

    }

    //结果传输方式
    public class CommTypeStripDropDown : ViewAssitStripDropDownBase
    {
        LabXpertMenuItem commAllMenu = new LabXpertMenuItem();
        LabXpertMenuItem commCvResultMenu = new LabXpertMenuItem();

        public event EventHandler CommAllItemClick;
        public event EventHandler CommCvResultItemClick;

        /// <summary>
        /// Returns commAllMenu, the transmit-all-results item, even though the property is named
        /// PrintAllMenu.
        /// </summary>
        public LabXpertMenuItem PrintAllMenu
        {
            get { return commAllMenu; }
        }

        public LabXpertMenuItem CommCvResultMenu
        {
            get { return commCvResultMenu; }
        }

        /// <summary>
        /// 结果传输
        /// </summary>
        public CommTypeStripDropDown()
        {
            //语言ID设置
            commAllMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_MENU_COMM_ALL_RESULT" };
            commCvResultMenu.Tag = new ViewDropDownMenuTag { Ids = "IDS_MENU_COMM_CV_RESULT" };


            MenuItems.Add(commAllMenu);
            MenuItems.Add(commCvResultMenu);

            this.InitDropDown();

            // Set after InitDropDown, so this language font and dark gray background are the
            // values the drop-down keeps. The other three drop-downs do not set them.
            Font = LabXpertThemeManager.GetLanguageFont(9, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.BackColor = Color.FromArgb(45, 45, 45);
        }


        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            base.Hide();

            LabXpertMenuItem controlItem = sender as LabXpertMenuItem;
            // Both items are checked explicitly, so a sender matching neither leaves hander null
            // and raises nothing, unlike the two-way choice in the other drop-downs.
            EventHandler hander = null;
            if (controlItem == commAllMenu)
            {
                hander = CommAllItemClick;
            }
            else if (controlItem == commCvResultMenu)
            {
                hander = CommCvResultItemClick;
            }

            if (hander != null)
                hander(sender, e);
        }
    }
}
