/*
 * Collects the part type, paper type and type name under which a business object is saved, and
 * keeps the dialog open until the input passes a check or the user cancels. btnOK_Click sets valid
 * only when both combo texts match an item. FormClosing then allows the close if valid or cancel
 * is set or the user closed the window, and otherwise sets e.Cancel.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using PrintPlatform.TemplateConverter;

using PrintPlatform.Common;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;


namespace CustomPrintTemplate
{
    public partial class BsObjSaveInfoFrom : Form
    {
        public bool Valid
        {
            get { return valid; }
            set { valid = value;}
        }
        public BsObjType BsObjType
        {
            get {
                // Indexes 0, 1 and 2 map to Head, Body and Tail. Any other result, such as -1 when
                // nothing is selected, falls back to Head.
                int index = comboBoxBsObjType.FindString(comboBoxBsObjType.Text);
                switch (index) {
                    case 0:   return BsObjType.Head;
                    case 1:   return BsObjType.Body;
                    case 2:   return BsObjType.Tail;
                    default:  return BsObjType.Head;                                          
                }
            }
        }
        public PaperType PaperType
        {
            get { return DataTypeConverter.StringToPaper(comboBoxPaperType.Text); }
        }
        public string TypeName
        {
            // btnOK_Click does not check this text, so it may be empty.
            get { return textBoxTypeName.Text; }
        }
        public BsObjSaveInfoFrom()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if(-1 == comboBoxBsObjType.FindString(comboBoxBsObjType.Text))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSTYPEERROR"));
                valid = false;
                return;
            }
            if(-1 == comboBoxPaperType.FindString(comboBoxPaperType.Text))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_PAPERERROR"));
                valid = false;
                return;
            }

            valid = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            valid = false;
            cancel = true;
        }

        private void BsObjSaveInfoFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
           
            // A user close, such as the title-bar button, is treated like Cancel and is always
            // allowed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                valid = false;
                cancel = true;
                e.Cancel = false;
                return;
            }
            else if (valid) {               
                e.Cancel = false;
                return;
            }
            else if (cancel) {
                e.Cancel = false;
                return;
            }
            else            
                e.Cancel = true;
        }
    }
}
