/*
 * Switches which module panel fills a container as menu items are chosen. SetCurrentModule asks
 * the current panel whether it may be left, then gets the target panel from a per-menu cache,
 * creating it from its ModulePanelTypeData on first use or after disposal. ShowModule then docks
 * and shows that panel, hides and leaves the previous one, checks only the chosen menu, raises
 * CurrentPanelChanged and enters the new panel. Clear tears all of this down. ModulePanelTypeData
 * builds panels by reflection and passes at most one constructor argument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 模块切换帮助类
    /// </summary>
    /// <remarks>
    /// <para>通过本类实现模块化操作的界面切换.同时在切换前将判断是否可以离开该模块.</para>
    /// </remarks>
    public class SwitchHelper
    {
        /// <summary>
        /// Every panel that is created or recreated gets this background before PanelCreated fires.
        /// </summary>
        private static Color moduleBackColor = Color.White;

        private Control container;//放置modulePanel的容器

        private ModulePanel currentPanel;//当前modulePanel
        /// <summary>
        /// Supplies how to build each menu's panel. A menu missing from this dictionary makes the
        /// indexer in GetNextModule throw KeyNotFoundException.
        /// </summary>
        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> itemToModuleTypeDict;//菜单和类型的对应
        /// <summary>
        /// Clear disposes the cached panels, which removes them from the container, and empties
        /// this cache.
        /// </summary>
        private Dictionary<LabXpertMenuItem, ModulePanel> itemToModuleDict = new Dictionary<LabXpertMenuItem, ModulePanel>();//菜单和panel的对应
        /// <summary>
        /// These menus have their Checked state reset on every switch and on Clear.
        /// </summary>
        private List<LabXpertMenuItem> itemList;

        /// <summary>
        /// 构造一个SwitchHelper
        /// </summary>
        /// <param name="parentPanel">用于承载所有ModulePanel的容器，SwitchHelper设置该容器所有ModulePanel的父亲及停靠方式</param>
        /// <param name="menuList">管控的menu列表,通常为唯一的一个menu所有的子menu</param>
        /// <param name="menuToTypeDict">menu与显示这个menu所对用的Panel类型的字典,menu须为menuList中定义的</param>
        public SwitchHelper(Control parentPanel, List<LabXpertMenuItem> menuList, Dictionary<LabXpertMenuItem, ModulePanelTypeData> menuToTypeDict)
        {
            if (parentPanel == null)
            {
                throw new ArgumentNullException("parentPanel");
            }
            if (menuList == null)
            {
                throw new ArgumentNullException("menuList");
            }
            if (menuToTypeDict == null)
            {
                throw new ArgumentNullException("menuToTypeDict");
            }

            // Copies of the list and the dictionary are stored, so later changes to the caller's
            // collections do not affect this helper.
            container = parentPanel;
            itemList = new List<LabXpertMenuItem>(menuList);
            itemToModuleTypeDict = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>(menuToTypeDict);
        }

        /// <summary>
        /// 当前ModulePanel的改变事件
        /// </summary>
        public event EventHandler<PanelChangedEventArgs> CurrentPanelChanged;

        /// <summary>
        /// 模块面板创建事件
        /// </summary>
        public event EventHandler<PanelCreatedEventArgs> PanelCreated;

        #region Property
        /// <summary>
        /// 当前显示的面板
        /// </summary>
        public ModulePanel CurrentPanel
        {
            get
            {
                return currentPanel;
            }
        }

        /// <summary>
        /// Returns the cache itself rather than a copy, so callers see and can change the same
        /// dictionary.
        /// </summary>
        public Dictionary<LabXpertMenuItem, ModulePanel> ItemToModuleDict
        {
            get
            {
                return itemToModuleDict;
            }
        }

        Rectangle ContentBound
        {
            get
            {
                // These bounds are set on a panel just before it is docked to fill the container.
                return Rectangle.FromLTRB(0, 0, container.Width, container.Bottom);
            }
        }
        #endregion

        #region Methed
        /// <summary>
        ///  设置当前的module
        /// </summary>
        /// <param name="menu">将要显示的module对应的menu</param>
        public void SetCurrentModule(LabXpertMenuItem menu)
        {
            //为null或该按钮已经被选中则无视
            if (menu == null || menu.Checked)
            {
                // A checked menu is treated as already showing, so choosing it again does nothing.
                return;
            }
            //判断是否可以离开，可以离开则切换页面。
            if (currentPanel != null && !currentPanel.IsDisposed && !currentPanel.CanLeave())
                return;

            // This is reached only when there is no live current panel or that panel agreed to be
            // left. A refusal leaves everything unchanged, including the menu state.
            ModulePanel nextPanel = GetNextModule(menu);
            ShowModule(nextPanel, menu);
        }

        /// <summary>
        /// 清除所有已创建的module及当前module
        /// </summary>
        public void Clear()
        {
            // The current panel is hidden and left, as on a normal switch, before all cached
            // panels are disposed.
            if (currentPanel != null && !currentPanel.IsDisposed)
            {
                currentPanel.Visible = false;
                currentPanel.LeaveModule();
            }
            foreach (var panel in itemToModuleDict.Values)
            {
                if (panel != null && !panel.IsDisposed)
                    panel.Dispose();
            }
            // After this, the next SetCurrentModule builds fresh panels. Since every menu is
            // unchecked, any menu can be chosen again.
            itemToModuleDict.Clear();
            currentPanel = null;
            ClearToolBoxItemsChecked();
        }
        #endregion

        #region 事件触发

        private void RaiseCurrentPanelChanged(LabXpertMenuItem menu)
        {
            // Copying the delegate to a local stops a handler removed between the null check and
            // the call from causing a null invocation.
            EventHandler<PanelChangedEventArgs> handler = CurrentPanelChanged;
            if (handler != null)
            {
                handler(this, new PanelChangedEventArgs(menu));
            }
        }

        private void RaisePanelCreated(ModulePanel panel)
        {
            EventHandler<PanelCreatedEventArgs> handler = PanelCreated;
            if (handler != null)
            {
                handler(this, new PanelCreatedEventArgs(panel));
            }
        }
        #endregion

        #region Private 方法

        /// <summary>
        /// 获取对应菜单的需要显示的Module
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ModulePanel GetNextModule(LabXpertMenuItem item)
        {
            ModulePanel resultPanel = null;
            if (!itemToModuleDict.ContainsKey(item))
            {
                // The first request for a menu creates its panel. PanelCreated is raised after the
                // panel is cached but before it is attached or shown.
                resultPanel = itemToModuleTypeDict[item].GetMolulePanel();
                resultPanel.BackColor = moduleBackColor;
                itemToModuleDict.Add(item, resultPanel);
                RaisePanelCreated(resultPanel);
            }
            else
            {
                resultPanel = itemToModuleDict[item];
                // A cached entry that was disposed elsewhere is replaced with a new instance, so
                // the cache never hands out a disposed panel.
                if (resultPanel == null || resultPanel.IsDisposed)
                {
                    itemToModuleDict.Remove(item);
                    resultPanel = itemToModuleTypeDict[item].GetMolulePanel();
                    resultPanel.BackColor = moduleBackColor;
                    itemToModuleDict.Add(item, resultPanel);
                    RaisePanelCreated(resultPanel);
                }
            }

            //绑定仪器、测试项目事件
            if (!resultPanel.IsAttachApp) resultPanel.AttachApp();

            // AttachApp is called whenever the returned panel reports that it is not attached,
            // whether the panel is new or reused.
            return resultPanel;
        }

        /// <summary>
        /// 显示特定module,注意一定要先判断是否可以离开当前module
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        private bool ShowModule(ModulePanel panel, LabXpertMenuItem menu)
        {
            // If the panel is already current, the method returns true without touching menus or
            // raising events.
            if (panel == currentPanel) return true;//无需改变则返回

            if (panel == null || panel.IsDisposed)//panel为空则返回false
                return false;

            // Reattaches a panel whose parent was changed elsewhere.
            if (panel.Parent != container) panel.Parent = container;//parent关系被破坏则修复这个关系

            panel.Bounds = ContentBound;
            panel.Dock = DockStyle.Fill;
            panel.Visible = true;
            panel.BringToFront();//显示最前端

            // The new panel is shown and brought to the front before the old one is hidden and
            // told to leave.
            if (currentPanel != null && !currentPanel.IsDisposed)//隐藏当前的panel
            {
                currentPanel.Visible = false;
                currentPanel.LeaveModule();
            }

            // currentPanel must be set before SyncButtonItem, which checks it to decide whether
            // the menu gets checked.
            currentPanel = panel;

            SyncButtonItem(menu);
            RaiseCurrentPanelChanged(menu);

            // Listeners are notified and the menu is checked before the new panel's EnterModule
            // runs, and focus is given last.
            panel.EnterModule();

            panel.Focus();//最后让新界面获得焦点

            return true;
        }

        /// <summary>
        /// 去除菜单menuChecked状态
        /// </summary>
        private void ClearToolBoxItemsChecked()
        {
            foreach (var itemTemp in itemList)
            {
                itemTemp.Checked = false;
            }
        }

        /// <summary>
        /// 同步菜单状态
        /// </summary>
        /// <returns></returns>
        private void SyncButtonItem(LabXpertMenuItem menu)
        {
            ClearToolBoxItemsChecked();//先恢复成默认状态
            // The menu stays unchecked if the current panel is missing or disposed.
            if (currentPanel == null || currentPanel.IsDisposed)
                return;

            //设置当前界面的对应菜单处于选中状态
            menu.Checked = true;
        }
        #endregion

    }

    /// <summary>
    /// 切路界面事件类型数据
    /// </summary>
    public class PanelCreatedEventArgs : EventArgs
    {
        private ModulePanel panel;

        /// <summary>
        /// Payload for PanelCreated, carrying the newly built panel.
        /// </summary>
        public PanelCreatedEventArgs(ModulePanel modulePanel)
        {
            panel = modulePanel;
        }

        public ModulePanel Panel
        {
            get
            {
                return panel;
            }
        }
    }

    /// <summary>
    /// 切路界面事件类型数据
    /// </summary>
    public class PanelChangedEventArgs : EventArgs
    {
        private LabXpertMenuItem menu;

        /// <summary>
        /// Payload for CurrentPanelChanged, carrying the menu that was selected.
        /// </summary>
        public PanelChangedEventArgs(LabXpertMenuItem menu)
        {
            this.menu = menu;
        }

        public LabXpertMenuItem RelatedMenu
        {
            get
            {
                return menu;
            }
        }
    }

    /// <summary>
    /// 用于存储一个ModulePanel类型数据,并生产对应的ModulePanel
    /// </summary>
    public class ModulePanelTypeData
    {
        /// <summary>
        /// panelType is instantiated by reflection, and data is the optional single constructor
        /// argument.
        /// </summary>
        Type panelType;
        object data;

        /// <summary>
        /// 构造一个ModulePanelTypeData
        /// </summary>
        /// <param name="type">ModulePanel的类，类型不自动验证，使用者自己确保该类为ModulePanel类。</param>
        /// <param name="data">构造函数参数</param>
        public ModulePanelTypeData(Type type, params object[] data)
        {
            if (null == type)
            {
                throw new ArgumentNullException("type");
            }

            this.panelType = type;
            // Only the first extra argument is kept. For example, new
            // ModulePanelTypeData(typeof(P), a, b) stores only a. A null first argument is treated
            // as no argument.
            if (data != null && data.Length > 0)
            {
                this.data = data[0];
            }
        }

        /// <summary>
        /// 获取数据对应的Panel
        /// </summary>
        /// <returns></returns>
        public ModulePanel GetMolulePanel()
        {
            // With data, a constructor taking one argument is used; otherwise the parameterless
            // one is used. A fresh panel is returned on every call, and the cast throws
            // InvalidCastException if the type is not a ModulePanel.
            if (data != null)
            {
                return (ModulePanel)Activator.CreateInstance(panelType, new object[] { data });
            }
            else
            {
                return (ModulePanel)Activator.CreateInstance(panelType);
            }
        }
    }

}
