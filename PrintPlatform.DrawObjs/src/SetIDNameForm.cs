/*
 * A dialog that lets the user pick one item from an XML file of tables and returns the item's text
 * through SelectNodeName. Callers set the static IdConFileName and RootName, and optionally
 * FilterName, before showing it. On load it builds a tree with one root, one node per table whose
 * name contains the filter, and leaves for items whose IsChecked is true, then drops tables with
 * no leaves. Selecting a leaf enables OK and double-click, which set sure before closing;
 * FormClosed clears the selection unless sure is set. Search reloads the tree and keeps only the
 * leaves that contain every typed keyword.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PrintPlatform.Common;
using Quavito.Hematology.Utility;

namespace PrintPlatform.DrawObjs
{
    public partial class SetIDNameForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Read by LoadID each time; if the file does not exist, a message is shown and the tree
        /// stays empty.
        /// </summary>
        public static string IdConFileName;
        /// <summary>
        /// Text of the single top-level tree node.
        /// </summary>
        public static string RootName;
        /// <summary>
        /// The selected item's text without its trailing id; it is emptied on cancel or on any
        /// close without confirmation.
        /// </summary>
        private string selectNodeName;
        /// <summary>
        /// A table is kept when its name contains this substring; null or empty keeps every table.
        /// </summary>
        private string filterName;
        /// <summary>
        /// True only while the last selected node has no child nodes, meaning it is an item leaf.
        /// </summary>
        private bool selected;
        /// <summary>
        /// Set only on confirmation; FormClosed reads it to decide whether to keep the selection.
        /// </summary>
        private bool sure;

        /// <summary>
        /// How long, in milliseconds, the "nothing selected" tip stays visible.
        /// </summary>
        private const int toolTipShowTime = 3000;
        private ToolTip toolTip = new ToolTip();

        public SetIDNameForm()
        {
            InitializeComponent();
        }

        public string SelectNodeName
        {
            get
            {
                return selectNodeName;
            }
            set
            {
                selectNodeName = value;
            }
        }

        public string FilterName
        {
            get
            {
                return filterName;
            }
            set
            {
                filterName = value;
            }
        }
        #region 加载选择表格
        private void LoadID()
        {
            // Clearing first lets the search button call this again to rebuild the full tree from
            // the file.
            treeViewIDText.Nodes.Clear();
            string path = IdConFileName;
            if (!System.IO.File.Exists(path))
            {
                MessageBox.Show(path + PrintPlatform.Common.ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
                return;
            }
            XmlDocument doc = new XmlDocument();
            // Turns off resolving external resources that the file references.
            doc.XmlResolver = null;
            try
            {
                // A parse error is logged rather than thrown; without a document element the
                // method stops and the tree stays empty.
                doc.Load(path);
            }
            catch (System.Xml.XmlException exc)
            {
                ExceptionLog.WriteToLogFile(exc);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                return;
            }
            var rootNode = new TreeNode(RootName);
            treeViewIDText.Nodes.Add(rootNode);
            // i counts only the tables actually added, so it indexes the table node just added
            // under the root.
            int i = 0;
            int TotalTable = root.ChildNodes.Count;
            foreach (XmlNode xn in root.ChildNodes)
            {
                XmlElement xl = xn as XmlElement;
                if (xl == null)
                {
                    continue;
                }
                // A missing name attribute gives an empty string, which passes only when there is
                // no filter.
                string tableName = xl.GetAttribute("name");
                if (String.IsNullOrEmpty(filterName) || tableName.Contains(filterName))
                {
                    var parentNode = new TreeNode(tableName);

                    treeViewIDText.Nodes[0].Nodes.Add(parentNode);
                    foreach (XmlNode xc in xl.ChildNodes)
                    {
                        XmlElement x = xc as XmlElement;
                        if (x == null)
                        {
                            continue;
                        }
                        string boolVal = x.GetAttribute("IsChecked");
                        // The comparison ignores case; an item without IsChecked gives an empty
                        // string and is skipped.
                        if (boolVal.ToLower().Equals("true"))
                        {
                            // AfterSelect recovers the item text by cutting at the last space, so
                            // the id has to be the final space-separated part.
                            string textAndIDString = x.GetAttribute("text") + " " + x.GetAttribute("id");
                            TreeNode Node = new TreeNode(textAndIDString);
                            treeViewIDText.Nodes[0].Nodes[i].Nodes.Add(Node);
                        }
                    }
                    if (i < TotalTable)
                    {
                        i++;
                    }
                }
            }
            //过滤空目录
            List<TreeNode> deleteList = new List<TreeNode>();
            // Empty tables are gathered first and removed afterwards, because removing nodes while
            // enumerating Nodes would break the loop.
            foreach (TreeNode node in treeViewIDText.Nodes[0].Nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    deleteList.Add(node);
                }
            }
            foreach (var node in deleteList)
            {
                node.Remove();
            }
            rootNode.Expand();
        }
        #endregion
        private void treeViewIDText_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // "White cells WBC" gives "White cells", and text without a space gives an empty name.
            string translat = e.Node.Text;
            if (translat.Contains(" "))
            {
                try
                {
                    int lastindex = translat.LastIndexOf(' ');
                    selectNodeName = translat.Substring(0, lastindex);
                }
                catch (System.Exception exp)
                {
                    ExceptionLog.WriteToLogFile(exp);
                }
            }
            else
            {
                selectNodeName = "";
            }
            // Only childless nodes count as a valid pick. Empty tables were already removed by
            // LoadID, so in practice this means item leaves.
            if (e.Node.Nodes.Count==0)
            {
                selected = true;
                return;
            }
            selected = false;
        }

        private void SetIDNameForm_Load(object sender, EventArgs e)
        {
            LoadID();
            textBoxName.Focus();
        }

        private void treeViewIDText_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a table or the root does nothing; only a selected leaf confirms
            // and closes.
            if (!selected)
            {
                return;
            }
            sure = true;
            try
            {
                this.Close();
            }
            catch (Exception e1)
            {
                ExceptionLog.WriteToLogFile(e1);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Reloading first means each search filters the complete file, not what an earlier
            // search left; an empty box therefore just restores the full tree.
            LoadID();
            if (textBoxName.Text == null || textBoxName.Text.Length == 0)
            {
                return;
            }
            string[] conditions = SearchCondition(textBoxName.Text);
            if (conditions == null || conditions.Length == 0)
            {
                return;
            }
            Search();
        }
        private void Search()
        {
            if (textBoxName.Text == null || textBoxName.Text.Length == 0)
            {
                return;
            }
            string[] conditions = SearchCondition(textBoxName.Text);
            if (conditions == null || conditions.Length == 0)
            {
                return;
            }
            if (treeViewIDText.Nodes.Count == 0)
            {
                return;
            }

            // The first match is kept so it can be scrolled into view. Non-matching leaves are
            // only collected here and removed after the loops, so enumeration is not disturbed.
            bool bFindNode = false;         //是否存在目标结点
            TreeNode foundNode = null;      //目标结点
            List<TreeNode> deleteList = new List<TreeNode>();
            //遍历树形结构的各结点
            TreeNode root = treeViewIDText.Nodes[0];
            foreach (TreeNode temp in root.Nodes)
            {
                foreach (TreeNode leafNode in temp.Nodes)
                {
                    //若结点满足目标条件
                    if (Match(leafNode.Text, conditions))
                    {
                        if (leafNode.Parent != null)
                        {
                            leafNode.Parent.Expand();     //展开目标结点的父节点
                        }
                        leafNode.BackColor = Color.Yellow;  //设定目标结点样式
                        if (!bFindNode)
                        {
                            foundNode = leafNode;
                            bFindNode = true;
                        }
                    }
                    else
                    {
                        deleteList.Add(leafNode);
                    }
                }
            }
            if (foundNode == null)
            {
                // With no match, a message is shown and the tree is left unpruned.
                System.Windows.Forms.MessageBox.Show(PrintPlatform.Common.ResourceManager.GetString("IDS_PRINT_CONTAIN")
                    + " " + textBoxName.Text + " " + PrintPlatform.Common.ResourceManager.GetString("IDS_PRINT_NOTEXIST"));
                return;
            }
            RemoveRedundantLeafNode(deleteList);
            // Tables left without leaves after pruning are removed as well.
            RemoveRedundantSubNode(root);
            treeViewIDText.Nodes[0].ExpandAll();
            foundNode.EnsureVisible();
        }
        /// <summary>
        /// 删除冗余结点
        /// </summary>
        /// <param name="deleteList">是否删除某项的集合</param>
        private static void RemoveRedundantLeafNode(List<TreeNode> deleteList)
        {
            foreach (TreeNode node in deleteList)
            {
                node.Remove();
            }
        }
        private static void RemoveRedundantSubNode(TreeNode root)
        {
            List<TreeNode> deleteList = new List<TreeNode>();
            foreach (TreeNode subNode in root.Nodes)
            {
                // GetNodeCount(true) counts every descendant, so a table is dropped only when
                // nothing at all remains under it.
                if (subNode.GetNodeCount(true) == 0)
                {
                    deleteList.Add(subNode);
                }
            }
            foreach (TreeNode node in deleteList)
            {
                node.Remove();
            }
        }
        private string[] SearchCondition(string str)
        {
            if (str == null || str.Length == 0)
            {
                return null;
            }
            // Splitting on single spaces turns repeated spaces into empty pieces, which the
            // null-or-empty test below drops; for example, "hgb  glob" gives two keywords.
            string[] ret = str.Split(' ');
            List<string> keywords = new List<string>();
            foreach (string item in ret)
            {
                item.Trim(' ');
                if (!string.IsNullOrEmpty(item))
                {
                    keywords.Add(item);
                }
            }
            if (keywords.Count == 0)
            {
                return null;
            }
            return keywords.ToArray();
        }

        /// <summary>
        /// Every keyword must occur in the text, ignoring case. "Hemoglobin HGB" matches hgb and
        /// glob but not hgb and rbc. An empty keyword list would match everything, but both callers
        /// reject it first.
        /// </summary>
        private bool Match(string text, string[] conditions)
        {
            bool finded = true;
            string lowerText = text.ToLower();
            foreach (string condition in conditions)
            {
                if (!lowerText.Contains(condition.ToLower()))
                {
                    finded = false;
                }
            }
            return finded;
        }

        private void SetIDNameForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A close by any route other than OK or a confirmed double-click, such as the
            // title-bar button, leaves no selection.
            if (!sure)
            {
                this.selectNodeName = "";
                return;
            }
        }

        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter, character 13, runs the same search as the button.
            if (e.KeyChar == System.Convert.ToChar(13))
            {
                this.btnSearch_Click(sender, e);
            }
        }

        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // Without a leaf selected, a tip appears at the button for toolTipShowTime and the
            // dialog stays open. Critical exceptions are rethrown and others only logged.
            if (!selected)
            {
                string tipsInfo = PrintPlatform.Common.ResourceManager.GetString("IDS_NOSELECTPRINTID_TIPS");
                try
                {
                    if (toolTip == null)
                    {
                        // After Dispose has nulled toolTip, a new one is created before showing
                        // the tip.
                        InitToolTip();
                    }
                    toolTip.Show(tipsInfo, (Button)sender, toolTipShowTime);
                }
                catch (Exception exp)
                {
                    ExceptionLog.WriteToLogFile(exp);
                    if (ExceptionHelper.IsCritialException(exp))
                    {
                        throw;
                    }
                }
                return;
            }

            try
            {
                // sure has to be set before Close, because FormClosed runs inside Close and clears
                // the name when sure is false.
                sure = true;
                this.Close();
            }
            catch (Exception exp)
            {
                sure = false;
                selectNodeName = string.Empty;
                ExceptionLog.WriteToLogFile(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // FormClosed inside Close already clears the name while sure is false; the
                // assignments afterwards make the cancelled state explicit either way.
                this.Close();
                sure = false;
                selectNodeName = string.Empty;
            }
            catch (Exception exp)
            {
                sure = false;
                selectNodeName = string.Empty;
                ExceptionLog.WriteToLogFile(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
        }

        private void InitToolTip()
        {
            if (toolTip == null)
            {
                // Recreates the tooltip only if it is missing.
                toolTip = new ToolTip();
            }
            //窗体未激活时也显示提示文字
            toolTip.ShowAlways = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && toolTip != null)
            {
                // Nulling the tooltip after disposing it lets the null check in OnBtnOkClick
                // create a fresh one.
                toolTip.Dispose();
                toolTip = null;
            }
            base.Dispose(disposing);
        }
    }
}
