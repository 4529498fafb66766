/*
 * Picks one subfolder name of RootDir. On load each subfolder's name is listed. OK closes with OK
 * only when an item is selected, and MachineTypeName returns that name, or null with no selection.
 * RootDir must be set before the form loads, since Load fills the list once; a missing or null
 * folder leaves the list empty.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 选择模板库：RootDir下的每个子文件夹为一种机型（语言），选中的为MachineTypeName
    /// </summary>
    public class TplLibInfoForm : Form
    {
        private string rootDir;
        private ListBox listBoxType;

        public TplLibInfoForm()
        {
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 250);
            listBoxType = new ListBox();
            listBoxType.SetBounds(8, 8, 244, 200);
            Controls.Add(listBoxType);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(96, 216);
            ok.Click += delegate
            {
                // Without a selection OK does nothing and the dialog stays open.
                if (listBoxType.SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(177, 216);
            Controls.Add(ok);
            Controls.Add(cancel);
            CancelButton = cancel;
            Load += delegate
            {
                if (Directory.Exists(rootDir))
                {
                    foreach (string dir in Directory.GetDirectories(rootDir))
                    {
                        // Only the last path part is listed, so a folder at Lib\ModelA shows as
                        // ModelA.
                        listBoxType.Items.Add(Path.GetFileName(dir));
                    }
                }
            };
        }

        public string RootDir
        {
            get { return rootDir; }
            set { rootDir = value; }
        }

        public string MachineTypeName
        {
            get { return listBoxType.SelectedItem as string; }
        }
    }
}
