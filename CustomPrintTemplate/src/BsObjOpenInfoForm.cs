/*
 * Lets the user pick a stored business object to open by choosing a part type, a paper type and
 * then a type name read from XML files. The caller supplies FileNameSet, which holds one file
 * array per part type. On Load the first array is used. Each later change of the type or paper
 * combo box runs RefreshFileNames and then RefreshTypeNameTextItem. The type-name list is rebuilt
 * from the BusinessObjs elements whose PaperType attribute equals the paper combo text. BsObjType,
 * TypeName and PaperType expose the final choice.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using PrintPlatform.TemplateConverter;

using PrintPlatform.Common;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;


namespace CustomPrintTemplate
{
    public partial class BsObjOpenInfoForm : Form
    {

        public BsObjOpenInfoForm()
        {
            InitializeComponent();

            fileNames = new string[2];
            // There are three slots, one per item in the type combo box, and each holds two path
            // entries that start out null.
            fileNameSet = new string[3][];
            fileNameSet[0] = new string[2];
            fileNameSet[1] = new string[2];
            fileNameSet[2] = new string[2];
        }

        public BsObjType BsObjType
        {
            get {return bsType;}
        }
        public string TypeName
        {
            get { return comboBoxTypeName.Text; }
        }
        public string[][] FileNameSet
        {
            get {return fileNameSet;}
            set { fileNameSet = value;}
        }
        public string[] FileNames
        {
            get { return fileNames; }
            set { fileNames = value; }
        }
        public PaperType PaperType
        {
            get { return DataTypeConverter.StringToPaper(comboBoxPaper.Text); }
        }
        private void BsObjOpenInfoForm_Load(object sender, EventArgs e)
        {
            fileNames = fileNameSet[0];
            RefreshTypeNameTextItem();
        }

        private void RefreshFileNames()
        {
            // FindString returns the index of the first item that starts with the text, or -1 when
            // none does. For example, text equal to the second item gives 1, which selects
            // fileNameSet[1] and BsObjType.Body.
            int index = comboBoxType.FindString(comboBoxType.Text);
            switch (index)
            {
                case 0:{
                    fileNames = fileNameSet[0];
                    bsType = BsObjType.Head;
                    break;
                }
                case 1:{
                    // With a shorter FileNameSet, both fileNames and bsType stay as they were, so
                    // the type-name list is rebuilt from the previous files.
                    if (fileNameSet.Length < 2) return;
                    fileNames = fileNameSet[1];
                    bsType = BsObjType.Body;
                    break;
                }
                case 2:{
                    if (fileNameSet.Length < 3) return;
                    fileNames = fileNameSet[2];
                    bsType = BsObjType.Tail;
                    break;
                }
                default:{
                    // With no matching type, fileNames becomes null. The refresh that follows then
                    // returns before clearing, so the old type names stay listed.
                    fileNames = null;
                    break;
                }
            }
        }
        private void RefreshTypeNameTextItem()
        {
            if (fileNames == null || fileNames.Length == 0) return;
            comboBoxTypeName.Items.Clear();
            foreach (string fileName in fileNames) {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                if (!File.Exists(fileName))
                {
                    // A missing file is reported with its path followed by a resource message, and
                    // the remaining files are still read.
                    MessageBox.Show(fileName + ResourceManager.GetString("IDS_PRINT_FILENOTFOUND"));
                    continue;
                }
                xmlDoc.Load(fileName);
                XmlElement rootElement = xmlDoc.DocumentElement;
                XmlNodeList nodes = rootElement.SelectNodes("BusinessObjs");
                if (nodes.Count == 0) continue;
                foreach (XmlNode node in nodes) {
                    XmlElement element = node as XmlElement;
                    string attrStr = element.GetAttribute("PaperType");
                    // The comparison is exact and case-sensitive against the paper combo text, so
                    // changing the paper can leave the list empty.
                    if (attrStr == null || !attrStr.Equals(comboBoxPaper.Text)) continue;
                    comboBoxTypeName.Items.Add(element.GetAttribute("TypeName"));
                }
                
            }
        }

        private void RefreshItems()
        {                        
            RefreshFileNames();
            RefreshTypeNameTextItem();
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshItems();
        }

        private void comboBoxPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshItems();
        }
    }
}
