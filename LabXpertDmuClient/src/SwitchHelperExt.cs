/*
 * Switches the module panel shown in a container by clicks on menu items placed on a menu bar.
 * SetData takes a map from menu item to panel, undoes any earlier map, wires each item's click,
 * lays the items out and shows the first item's panel. A click goes through SetCurrentModule,
 * which lets the current panel refuse to be left. ShowModule then swaps panels, calling
 * LeaveModule on the old one and EnterModule on the new one. It syncs the checked marks and raises
 * CurrentPanelChanged. The map and the current panel are shared state across all these steps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic; 
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;


namespace LabXpertDmuClient
{
  public class SwitchHelperExt
  {
    /// <summary>
    /// Both arguments are required; a null one throws ArgumentNullException.
    /// </summary>
    public SwitchHelperExt(LabXpertMenuBar menuBar, Control panelParent)
    {
      if (null == menuBar)
      {
        throw new ArgumentNullException("menuBar");
      }

      if (null == panelParent)
      {
        throw new ArgumentNullException("panelParent");
      }

      this.menuBar = menuBar;
      this.container = panelParent;
    }

    public event EventHandler CurrentPanelChanged;

    public ModulePanel CurrentPanel
    {
      get
      {
        return this.currentPanel;
      }
    }

    public List<ModulePanel> Panels
    {
      get
      {
        if (null != this.itemPanelMap)
        {
          // Returns a new list each time, so changing it does not alter the map.
          return new List<ModulePanel>(this.itemPanelMap.Values);
        }

        return new List<ModulePanel>();
      }
    }

    private readonly int leftPadding = 15;
    private void RaiseCurrentPanelChanged()
    {
      if (null != this.CurrentPanelChanged)
      {
        this.CurrentPanelChanged(this, EventArgs.Empty);
      }
    }

    private Rectangle ContentBound
    {
      get
      {
        return Rectangle.FromLTRB(0, 0, this.container.Width, this.container.Bottom);
      }
    }

    public void SetData(Dictionary<LabXpertMenuItem, ModulePanel> map)
    {
      // Clearing first detaches click handlers and removes controls from the previous map before
      // the new one is wired.
      this.Clear();
      this.itemPanelMap = map;
      int x = this.leftPadding;
      LabXpertMenuItem firstChild = null;

      foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> pair in this.itemPanelMap)
      {
        pair.Key.Click += new EventHandler(OnMenuItemClick);
        pair.Key.Parent = this.menuBar;
        // Items sit on the bottom edge of the bar, left to right. With widths 80 and 90, they land
        // at x = 15 and x = 95, and x ends at 185.
        pair.Key.Location = new Point(x, this.menuBar.Height - pair.Key.Height);
        x += pair.Key.Width;

        if (null == firstChild)
        {
          firstChild = pair.Key;
        }
      }
      // With an empty map, firstChild stays null and no panel is shown.
      SetCurrentModule(firstChild);
    }

    private void Clear()
    {
      if (null != this.itemPanelMap)
      {
        foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> pair in this.itemPanelMap)
        {
          // A new delegate for the same method and target compares equal, so this detaches the
          // handler added in SetData.
          pair.Key.Click -= new EventHandler(OnMenuItemClick);
        }

        foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> pair in this.itemPanelMap)
        {
          if (this.menuBar.Contains(pair.Key))
          {
            this.menuBar.Controls.Remove(pair.Key);
          }

          if (this.container.Contains(pair.Value))
          {
            this.container.Controls.Remove(pair.Value);
          }
        }

        this.ClearToolBoxItemsChecked();
        if (null != this.currentPanel)
        {
          if (!this.currentPanel.IsDisposed)
          {
            this.currentPanel.LeaveModule();
          }

          this.currentPanel = null;
        }

        this.itemPanelMap.Clear();
      }
    }

    private ModulePanel currentPanel;
    private bool ShowModule(ModulePanel panel)
    {
      // Checked before the null test, so a null panel with no current panel also returns true.
      if (panel == this.currentPanel)
      {
        return true;
      }

      if (null == panel || panel.IsDisposed)
      {
        return false;
      }

      if (panel.Parent != this.container)
      {
        panel.Parent = this.container;
      }

      panel.Bounds = this.ContentBound;
      panel.Dock = DockStyle.Fill;
      panel.Visible = true;
      panel.BringToFront();

      // The old panel is hidden only after the new one is visible and in front.
      if (null != this.currentPanel && !this.currentPanel.IsDisposed)
      {
        this.currentPanel.Visible = false;
        this.currentPanel.LeaveModule();
      }

      this.currentPanel = panel;
      // Sync runs before EnterModule, so the new panel's menu item is already checked when the
      // panel enters.
      this.SyncButtonItem();
      panel.EnterModule();
      panel.Focus();

      this.RaiseCurrentPanelChanged();
      return true;
    }

    private void ClearToolBoxItemsChecked()
    {
      if (null != this.itemPanelMap)
      {
        foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> pair in this.itemPanelMap)
        {
          pair.Key.Checked = false;
        }
      }
    }

    private void SyncButtonItem()
    {
      this.ClearToolBoxItemsChecked();
      if (null == this.currentPanel || this.currentPanel.IsDisposed)
      {
        return;
      }

      if (null != this.itemPanelMap)
      {
        foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> pair in this.itemPanelMap)
        {
          if (pair.Value == this.currentPanel)
          {
            pair.Key.Checked = true;
          }
        }
      }
    }

    private void SetCurrentModule(LabXpertMenuItem menu)
    {
      // A checked item is already current, so clicking it again does nothing. A null item also
      // returns early, which covers a sender that is not a LabXpertMenuItem.
      if (null == menu || menu.Checked)
      {
        return;
      }

      // The current panel can veto the switch by returning false from CanLeave.
      if (null != this.currentPanel && !this.currentPanel.IsDisposed && !this.currentPanel.CanLeave())
      {
        return;
      }

      ModulePanel panel = this.GetNextModule(menu);
      this.ShowModule(panel);
    }

    private ModulePanel GetNextModule(LabXpertMenuItem item)
    {
      ModulePanel module = null;

      if (null != this.itemPanelMap)
      {
        foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> pair in this.itemPanelMap)
        {
          // If no key matches, null is returned and ShowModule returns false without changing
          // anything.
          if (pair.Key == item)
          {
            module = pair.Value;
            break;
          }
        }
      }

      return module;
    }

    private LabXpertMenuBar menuBar;
    private Control container;
    private Dictionary<LabXpertMenuItem, ModulePanel> itemPanelMap;

    private void OnMenuItemClick(object sender, EventArgs e)
    {
      LabXpertMenuItem item = sender as LabXpertMenuItem;
      this.SetCurrentModule(item);
    }
  }
}
