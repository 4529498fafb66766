/*
 * Builds a module panel whose top bar holds a sub-page menu, a separator and a command bar, with
 * the selected sub-page shown in the area below. It also has a small wrapper that displays a
 * ConsistencyGroupLoaction by its GroupName. InitializeSubpageBar creates one menu item per page
 * tag, then a SwitchHelper that maps each item to its page type and shows the chosen page inside
 * modulePanel, starting with the setup page. Whenever SwitchHelper reports a new current page, the
 * command bar is cleared and refilled from that page's GetMenus. Leaving and entering the module
 * are passed on to the current page, which can refuse a leave.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Properties;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	/// <summary>
	/// 质控组位置
	/// </summary>
	public class ConsistencyGroupLoactionItem
	{
		/// <summary>
		/// Stored as given; ToString reads GroupName from it, so a null location makes ToString
		/// throw.
		/// </summary>
		private ConsistencyGroupLoaction groupLoaction;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="groupLoaction">质控组位置</param>
		public ConsistencyGroupLoactionItem(ConsistencyGroupLoaction groupLoaction)
		{
			this.groupLoaction = groupLoaction;
		}


		/// <summary>
		/// 质控组位置
		/// </summary>
		public ConsistencyGroupLoaction GroupLoaction
		{
			get { return groupLoaction; }
		}


		/// <summary>
		/// 重载ToString方法
		/// </summary>
		public override string ToString()
		{
			// WinForms list and combo controls show items through ToString by default, so the
			// group name is the visible text.
			return groupLoaction.GroupName;
		}
	}

	/// <summary>
	/// 室间质控主界面
	/// </summary>
	public class ConsistencyPanelMain : ModulePanel
	{
		/// <summary>
		/// 子页面菜单项的标签数据
		/// </summary>
		private class PageMenuBarItemTag
		{
			#region Fields

			/// <summary>
			/// Name identifies the bar item for lookup, and Text is the caption shown until
			/// LoadCtrlsText replaces it with the resource string for Ids.
			/// </summary>
			private string name = string.Empty;
			private string text = string.Empty;
			private string ids = string.Empty;

			/// <summary>
			/// Sub-page class for this item, handed to SwitchHelper wrapped in ModulePanelTypeData.
			/// </summary>
			private Type pageType;
			/// <summary>
			/// Starting size of the menu item control; RefreshSubPageMenus resizes items to their
			/// needed width with an 80-pixel minimum.
			/// </summary>
			private Size size;

			#endregion Fields

			#region Properties

			/// <summary>
			/// 名字
			/// </summary>
			public string Name
			{
				get { return name; }
				set { name = value; }
			}

			/// <summary>
			/// 文本描述
			/// </summary>
			public string Text
			{
				get { return text; }
				set { text = value; }
			}

			/// <summary>
			/// 语言Ids
			/// </summary>
			public string Ids
			{
				get { return ids; }
				set { ids = value; }
			}

			/// <summary>
			/// 类型
			/// </summary>
			public Type PageType
			{
				get { return pageType; }
				set { pageType = value; }
			}

			/// <summary>
			/// 大小
			/// </summary>
			public Size Size
			{
				get { return size; }
				set { size = value; }
			}

			#endregion Properties

			#region Others

			public override string ToString()
			{
				return string.Format(CultureInfo.CurrentCulture, "PageMenuBarItemTag(name={0})", name);
			}

			#endregion
		}

		/// <summary>
		/// Bar item names; PageNameSetup is also looked up to pick the page selected at start-up.
		/// </summary>
		private const string PageNameSetup = "ConsistencySetup";
		private const string PageNameGraph = "ConsistencyGraph";
		private const string PageNameList = "ConsistencyList";

		/// <summary>
		/// Created in InitializeSubpageBar; CanLeave and OnEnter use it without a null check, so
		/// they rely on the constructor having run that method.
		/// </summary>
		private SwitchHelper switchHelper;

		private System.ComponentModel.IContainer components;
		private MRPanel modulePanel;
		private MRLabel lblSep;
		private LabXpertScrollableMenuBar subpagesBar;
		private LabXpertScrollableCommandBar commandBar;
		private LabXpertMenuBar lxmMenuBar;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="data"></param>
		public ConsistencyPanelMain(object data)
		{
			// Order matters: InitializeComponent creates the controls, InitializeSubpageBar
			// creates switchHelper and selects the setup page, and InitializeCommandBar then fills
			// the command bar for that page.
			InitializeComponent();
			lxmMenuBar.Font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
			LoadCtrlsText();

			this.lblSep.Image = Resources.VSeprator;
			InitializeSubpageBar();
			InitializeCommandBar();


			// The handler is attached after the first page was selected, so that first change
			// never reaches OnCurrentPanelChanged; InitializeCommandBar covers it with a direct
			// refresh.
			if (switchHelper != null)
			{
				switchHelper.CurrentPanelChanged += OnCurrentPanelChanged;
			}
		}

		/// <summary>
		/// 加载控件文本
		/// </summary>
		public override void LoadCtrlsText()
		{
			base.LoadCtrlsText();

			// Replaces each sub-page caption with the string for its Ids. In the constructor this
			// call runs before InitializeSubpageBar adds the items.
			foreach (var item in subpagesBar.CommandItems)
			{
				var tag = item.GetTag<PageMenuBarItemTag>();
				var control = item.GetControl<LabXpertMenuItem>();
				control.Text = ResManager.GetStrOrId(tag.Ids);
			}
		}

		/// <summary>
		///检测是否可以离开，可以切换模块
		///</summary>
		///<returns>如果可以切换则返回true，否则返回false</returns>
		public override bool CanLeave()
		{
			// The current sub-page is asked first; a disposed page is skipped, and only when the
			// page allows leaving does the base check decide.
			if (switchHelper.CurrentPanel != null && !switchHelper.CurrentPanel.IsDisposed && !switchHelper.CurrentPanel.CanLeave())
			{
				return false;
			}

			return base.CanLeave();
		}

		/// <summary>
		/// 进入事件
		/// </summary>
		protected override void OnEnter()
		{
			base.OnEnter();
			if (switchHelper.CurrentPanel!= null)
			{
				// Passes module entry on to the visible sub-page as well.
				switchHelper.CurrentPanel.EnterModule();
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);

			// Fills the whole client area after base painting, so the transparent bars show this
			// colour behind their items.
			using (SolidBrush brush = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))
			{
				e.Graphics.FillRectangle(brush, new Rectangle(0, 0, Width, Height));
			}
		}

		/// <summary>
		/// 创建工具栏菜单条目列表
		/// </summary>
		/// <returns>菜单条目列表</returns>
		private List<LabXpertMenuItem> CreateToolItemList()
		{
			// Items are collected in bar order, the same items that key
			// CreateItemToModuleTypeDict; SwitchHelper receives both together.
			List<LabXpertMenuItem> uIDList = new List<LabXpertMenuItem>();
			foreach (var item in subpagesBar.CommandItems)
			{
				var control = item.GetControl<LabXpertMenuItem>();
				uIDList.Add(control);
			}
			return uIDList;
		}

		/// <summary>
		/// 创建菜单条目与模块类型数据的映射表
		/// </summary>
		/// <returns>映射表</returns>
		private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
		{
			Dictionary<LabXpertMenuItem, ModulePanelTypeData> uIDToModuleTypeDict = new Dictionary<LabXpertMenuItem,ModulePanelTypeData>();

			foreach (var item in subpagesBar.CommandItems)
			{
				var tag = item.GetTag<PageMenuBarItemTag>();
				var control = item.GetControl<LabXpertMenuItem>();
				// Each control is a distinct key; Dictionary.Add would throw if the same control
				// appeared twice.
				uIDToModuleTypeDict.Add(control, new ModulePanelTypeData(tag.PageType));
			}

			return uIDToModuleTypeDict;
		}

		/// <summary>
		/// 当前页面切换后刷新命令栏
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCurrentPanelChanged(object sender, EventArgs e)
		{
			// Pages that are not ConsistencyPanelBase leave the command bar unchanged.
			var panel = switchHelper.CurrentPanel as ConsistencyPanelBase;

			if (panel != null)
			{
				RefreshCommandBar(panel);
			}
		}

		/// <summary>
		/// Shows every sub-page item, sizes each to its needed width with an 80-pixel floor, then
		/// sets the bar width to fit the visible items; layout is resumed in finally even if a step
		/// throws.
		/// </summary>
		private void RefreshSubPageMenus()
		{
			try
			{
				subpagesBar.SuspendLayout();
				foreach (var item in subpagesBar.CommandItems)
				{
					var control = item.GetControl<LabXpertMenuItem>();
					item.Visible = true;
					control.MinWith = 80;
					control.Width = control.NeedWidth;
				}

				subpagesBar.Width = subpagesBar.CalculateVisibleFullWidth();
			}
			finally
			{
				subpagesBar.ResumeLayout();
				subpagesBar.PerformLayout();
			}
		}

		private void RefreshCommandBar(ConsistencyPanelBase panel)
		{
			try
			{
				commandBar.SuspendLayout();

				// The previous page's commands are removed first, so the bar holds only the
				// current page's menus.
				commandBar.ClearCommandItems();

				var menuItems = panel.GetMenus();

				foreach (var item in menuItems)
				{
					var menuItem = item;
					var commandBarItem = commandBar.AddCommandItem<MRCommandBarItem, CommandMenuItem>(menuItem);
					// The bar item takes the visibility the page set on its menu, so hidden
					// commands stay hidden; width then follows the needed width with a 76-pixel
					// floor.
					commandBarItem.Visible = item.Visible;
					menuItem.MinWith = 76;
					menuItem.Width = menuItem.NeedWidth;

					// 由于调整菜单的大小会导致原来设置的状态图片，丢失，故将其做一次重新设置
					menuItem.AvaiableImg = menuItem.AvaiableImg;
					menuItem.FloatImg = menuItem.FloatImg;
					menuItem.FocusImg = menuItem.FocusImg;
					menuItem.InvalidImg = menuItem.InvalidImg;
					menuItem.PressImg = menuItem.PressImg;
				}
			}
			finally
			{
				commandBar.ResumeLayout();
				commandBar.PerformLayout();
			}
		}

		/// <summary>
		/// 初始化Sub页面条
		/// </summary>
		private void InitializeSubpageBar()
		{
			subpagesBar.InitializeScrollerControlsDefault();

			// Each tag fixes a page's name, placeholder caption, resource Ids, page class and
			// starting size, e.g. the setup item starts at 84 by 54, the full bar height.
			var pageTags = new[]
			{
				new PageMenuBarItemTag() { Name = PageNameSetup, Text = "#设置", Ids = "IDS_SET", PageType = typeof(ConsistencySetPanel), Size = new Size(84, 54) },
				new PageMenuBarItemTag() { Name = PageNameGraph, Text = "#图", Ids = "IDS_ LJ_QC_MAP", PageType = typeof(ConsistencyGraphPanel), Size = new Size(66, 54) },
				new PageMenuBarItemTag() { Name = PageNameList, Text = "#列表", Ids = "IDS_TITLE_LIST", PageType = typeof(ConsistencyListPanel), Size = new Size(67, 54) },
			};

			foreach (var item in pageTags)
			{
				var testBarItem = subpagesBar.AddCommandItem<LabXpertMenuBarItem>();
				testBarItem.Tag = item;
				testBarItem.Visible = true;
				testBarItem.Name = item.Name;

				var testItem = testBarItem.GetControl<LabXpertMenuItem>();
				testItem.AvaiableImg = null;
				testItem.BackColor = Color.Transparent;
				testItem.BackgroundImageLayout = ImageLayout.Center;
				testItem.CheckedBackColor = Color.White;
				testItem.CheckedForeColor = Color.Black;
				testItem.Corners = Corners.None;
				testItem.FloatImg = null;
				testItem.FocusImg = null;
				testItem.ForeColor = Color.White;
				testItem.HasCount = false;
				testItem.Identifier = null;
				testItem.Image = null;
				testItem.InvalidImg = null;
				testItem.PageRepeatPrint = false;
				testItem.PressImg = null;
				testItem.PrintId = null;
				testItem.Radius = 0;
				testItem.SepLineColor = Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
				testItem.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
				testItem.Size = item.Size;
				testItem.Style = MenuItemStyle.Regular;
				testItem.Text = item.Text;
				testItem.TextAlign = ContentAlignment.MiddleCenter;
				testItem.UncheckedBackColor = Color.Transparent;
				testItem.UnCheckedForeColor = Color.White;
				testItem.UncheckedImg = null;
				testItem.UseMnemonic = false;

				// All items share one click handler, which asks switchHelper to show the page
				// mapped to the clicked control.
				testItem.Click += OnPanelSwitchClick;
			}


			// Built only after all items exist, because the list and map are taken from
			// subpagesBar.CommandItems at this moment.
			switchHelper = new SwitchHelper(modulePanel, this.CreateToolItemList(), this.CreateItemToModuleTypeDict());

			// 初始化默认选中的标签
			{
				// Selects the setup page by name; if no item has that name, no page is selected
				// and the command bar stays empty.
				var startBarItem = subpagesBar.CommandItems.FirstOrDefault(i => i.Name.Equals(PageNameSetup));

				if (startBarItem != null)
				{
					var statItem = startBarItem.GetControl<LabXpertMenuItem>();
					switchHelper.SetCurrentModule(statItem);
				}
			}
		}

		private void InitializeCommandBar()
		{
			// Replaces the default scroll style set in InitializeComponent with single-step
			// scrolling.
			commandBar.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
			commandBar.InitializeScrollerControlsDefault();

			// Fills the command bar for the page selected in InitializeSubpageBar, since that
			// selection happened before the change handler was attached.
			if (switchHelper != null && switchHelper.CurrentPanel != null)
			{
				var panel = switchHelper.CurrentPanel as ConsistencyPanelBase;

				if (panel != null)
				{
					RefreshCommandBar(panel);
				}
			}
		}

		/// <summary>
		/// 子页面菜单点击，切换页面
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPanelSwitchClick(object sender, EventArgs e)
		{
			// The handler is attached only to LabXpertMenuItem controls, so the cast yields a
			// control that is a key in SwitchHelper's map.
			LabXpertMenuItem menu = sender as LabXpertMenuItem;
			switchHelper.SetCurrentModule(menu);
		}

		/// <summary>
		/// 清除资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 初始化界面控件
		/// </summary>
		private void InitializeComponent()
		{
			this.modulePanel = new MRPanel();
			this.lxmMenuBar = new LabXpertMenuBar();
			this.commandBar = new LabXpertScrollableCommandBar();
			this.subpagesBar = new LabXpertScrollableMenuBar();
			this.lblSep = new MRLabel();
			this.lxmMenuBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// modulePanel
			// 
			this.modulePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.modulePanel.Location = new Point(4, 54);
			this.modulePanel.Name = "modulePanel";
			this.modulePanel.Size = new Size(1566, 730);
			this.modulePanel.TabIndex = 6;
			// 
			// lxmMenuBar
			// 
			this.lxmMenuBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lxmMenuBar.BackColor = Color.FromArgb(57, 94, 133);
			this.lxmMenuBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
			this.lxmMenuBar.Controls.Add(this.commandBar);
			this.lxmMenuBar.Controls.Add(this.subpagesBar);
			this.lxmMenuBar.Controls.Add(this.lblSep);
			this.lxmMenuBar.Location = new Point(0, 0);
			this.lxmMenuBar.Name = "lxmMenuBar";
			this.lxmMenuBar.Radius = 8;
			this.lxmMenuBar.RoundStyle = Corners.None;
			this.lxmMenuBar.Size = new Size(1575, 54);
			this.lxmMenuBar.TabIndex = 7;
			// 
			// commandBar
			// 
			this.commandBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.commandBar.BackColor = Color.Transparent;
			this.commandBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
			this.commandBar.CommandItemHeightLayoutMethod = default(MRCommandBarItemHeightLayoutMethod);
			this.commandBar.CommandItemsStartOffset = 0;
			this.commandBar.CommandItemsStopOffset = 0;
			this.commandBar.Location = new Point(297, 0);
			this.commandBar.Name = "commandBar";
			this.commandBar.Radius = 8;
			this.commandBar.RoundStyle = Corners.None;
			this.commandBar.ScrollerWidth = 25;
			this.commandBar.ScrollStyle = default(MRCommandBarScrollStyle);
			this.commandBar.Size = new Size(1278, 54);
			this.commandBar.TabIndex = 4;
			this.commandBar.UseScroller = true;
			// 
			// subpagesBar
			// 
			this.subpagesBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.subpagesBar.BackColor = Color.Transparent;
			this.subpagesBar.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
			this.subpagesBar.CommandItemHeightLayoutMethod = default(MRCommandBarItemHeightLayoutMethod);
			this.subpagesBar.CommandItemsStartOffset = 0;
			this.subpagesBar.CommandItemsStopOffset = 0;
			this.subpagesBar.Location = new Point(4, 0);
			this.subpagesBar.Name = "subpagesBar";
			this.subpagesBar.Radius = 8;
			this.subpagesBar.RoundStyle = Corners.None;
			this.subpagesBar.ScrollerWidth = 25;
			this.subpagesBar.ScrollStyle = default(MRCommandBarScrollStyle);
			this.subpagesBar.Size = new Size(265, 54);
			this.subpagesBar.TabIndex = 4;
			this.subpagesBar.UseScroller = true;
			// 
			// lblSep
			// 
			this.lblSep.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.lblSep.BackColor = Color.Transparent;
			this.lblSep.ForeColor = Color.White;
			this.lblSep.Identifier = null;
			this.lblSep.Image = null;
			this.lblSep.Location = new Point(272, 0);
			this.lblSep.Name = "lblSep";
			this.lblSep.Padding = new Padding(0, 10, 0, 10);
			this.lblSep.PageRepeatPrint = false;
			this.lblSep.PrintId = null;
			this.lblSep.Size = new Size(20, 54);
			this.lblSep.TabIndex = 3;
			this.lblSep.TextAlign = ContentAlignment.MiddleCenter;
			this.lblSep.UseMnemonic = false;
			// 
			// ConsistencyPanelMain
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.lxmMenuBar);
			this.Controls.Add(this.modulePanel);
			this.Name = "ConsistencyPanelMain";
			this.Size = new Size(1575, 787);
			this.lxmMenuBar.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
