using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrintPlatform.IDManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 打印ID选择：列出IdConFileName中的ID，勾选的为SelectedIdList
    /// </summary>
    public class IdSetViewForm : Form
    {
        private string idConFileName;
        private string rootName;
        private CheckedListBox listBox;
        private List<PrintID> idList = new List<PrintID>();
        private List<PrintID> selectedIdList;

        public IdSetViewForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 420);
            listBox = new CheckedListBox();
            listBox.CheckOnClick = true;
            listBox.SetBounds(8, 8, 344, 366);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(190, 384);
            ok.Click += delegate
            {
                selectedIdList = new List<PrintID>();
                foreach (int i in listBox.CheckedIndices)
                {
                    selectedIdList.Add(idList[i]);
                }
                DialogResult = DialogResult.OK;
            };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(275, 384);
            Controls.Add(listBox);
            Controls.Add(ok);
            Controls.Add(cancel);
            CancelButton = cancel;
            Load += delegate { LoadIds(); };
        }

        public string IdConFileName
        {
            get { return idConFileName; }
            set { idConFileName = value; }
        }

        public string RootName
        {
            get { return rootName; }
            set { rootName = value; Text = value; }
        }

        /// <summary>
        /// 确定时勾选的ID，取消时为null
        /// </summary>
        public List<PrintID> SelectedIdList
        {
            get { return selectedIdList; }
        }

        private void LoadIds()
        {
            PrintIDManager manager = new PrintIDManager();
            if (!manager.LoadPrintId(idConFileName))
            {
                return;
            }
            idList = manager.GetIdList();
            foreach (PrintID id in idList)
            {
                listBox.Items.Add(id.strId + "  " + id.text, true);
            }
        }
    }
}
