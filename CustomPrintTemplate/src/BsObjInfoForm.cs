/*
 * Lists the business-object type names found in a set of XML files so the user can pick one from a
 * drop-down list. The caller sets FileNames before showing the form. The Load handler then reads
 * each existing file and adds the TypeName attribute of every BusinessObjs element under the root.
 * TypeName returns the chosen text.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using PrintPlatform.TemplateConverter;

using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;

namespace CustomPrintTemplate
{
    public partial class BsObjInfoForm : Form
    {

        //属性
        public string TypeName
        {
            get { return cboBoxTypeName.Text; }
        }
        public string[] FileNames
        {
            get { return fileNames; }
            set { fileNames = value;}
        }

        //初始化控件
        private void IniComboTextItem()
        {
            // An empty array leaves the list empty, and files that do not exist are skipped
            // without a message.
            if (fileNames.Length == 0) return;
            foreach (string fileName in fileNames){
                if (!File.Exists(fileName)) continue;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(fileName);
                XmlElement rootElement = xmlDoc.DocumentElement;
                // SelectNodes with a plain name matches only direct children of the root element,
                // not deeper descendants.
                XmlNodeList nodes = rootElement.SelectNodes("BusinessObjs");
                if (nodes.Count == 0) continue;
                foreach (XmlNode node in nodes) {
                    XmlElement element = node as XmlElement;
                    cboBoxTypeName.Items.Add(element.GetAttribute("TypeName"));
                }
            }                    
                   
        }

        public BsObjInfoForm()
        {
            InitializeComponent();
        }

        private void BsObjInfoForm_Load(object sender, EventArgs e)
        {                        
            IniComboTextItem();
        }
        
    }
}
