/*
 * Runs the MDI shell of a print-template designer. The constructor loads configuration into static
 * state: the language config folder, the ID file names, the converter member names, the property
 * names and the drawing defaults. Load then verifies the user and attaches the dockable bars, the
 * recent-file list and the template library tree. Each document is a MakeTemplateForm child, and
 * menu and toolbar handlers check that a child exists and forward to curForm, which
 * MainForm_MdiChildActivate and the creation paths keep pointed at the active one. Selections from
 * the drawing area flow through RefreshProperty into lastSelected and the property grid, and grid
 * edits flow back through propertyGrid_PropertyValueChanged. The library tree is built from
 * TemplateConfig.xml under templateLibPath and machineType, and import, export and restore move
 * template files between the working folder, the factory folder and .etpl packages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CustomPrintTemplate.Properties;
using Quavito.PropertyPaperDock;
using Quavito.Hematology.PublicControls;
using LanguageType = Quavito.Hematology.Utility.MRLanguageType;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateConverter;
using PrintPlatform.TemplateManager;
using PrintPlatform.Common;
using Quavito.Hematology.Utility;

namespace CustomPrintTemplate
{
    /// <summary>
    /// Holds two kinds of state. curForm, lastSelected and the library paths belong to each window.
    /// ConfigType, ConfigFilePath, the ID file names, AssistantIdManager and canEdit are static, so
    /// they are shared by every instance and outlive any one window.
    /// </summary>
    public class MainForm : MRFormFoundation
    {
        /// <summary>
        /// Starts at the Chinese folder under the startup path. InitConfigFilePath overwrites it
        /// for Chinese or English and leaves it unchanged for any other language.
        /// DataTypeMember.xml, PropertyName.xml and the IDVM file are all joined onto it.
        /// </summary>
        public static string ConfigFilePath = string.Concat(Application.StartupPath, "\\ConfigFile\\Chinese");
        /// <summary>
        /// Both ID names start with the PrintPlatform values. InitConfigType replaces them
        /// according to ConfigType, and InitAssistantIdParse joins IDVMFileName onto
        /// ConfigFilePath, so the pair must be set before that call.
        /// </summary>
        public static string IDFileName = "PrintPlatform_ID.xml";
        public static string IDVMFileName = "PrintPlatform_IDVM.xml";
        /// <summary>
        /// These two are computed once, when the type loads, from the initial Chinese
        /// ConfigFilePath. InitConfigFilePath changing ConfigFilePath later does not update them.
        /// </summary>
        public static string DefaultUserSetValuePath = ConfigFilePath + "\\UserDefaultValue.xml";
        public static string DefaultValuePath = ConfigFilePath + "\\DefaultValue.xml";
        private const int TreeViewMaxLevel = 2;
        /// <summary>
        /// Passed to MruManager.Initialize in MainForm_Load, together with the recent-files menu
        /// item and the File menu.
        /// </summary>
        private const string registryPath = "Software\\Quavito\\PrintPlatform";
        /// <summary>
        /// Names the subfolder used under the library, the working folder and the factory folder.
        /// It comes from the DefaultLib entry of TemplatePath.xml, from the first library subfolder
        /// when it is still empty, or from the library dialog.
        /// </summary>
        private string machineType = "";
        private const string ID3107XmlName = "3107_ID.xml";
        private const string IDVM3107XmlName = "3107_IDVM.xml";
        private const string ID3008XmlName = "3008_ID.xml";
        private const string IDVM3008XmlName = "3008_IDVM.xml";
        /// <summary>
        /// Used as the key looked up in TemplatePath.xml under Tpl3107. The other configuration
        /// types have their keys written inline in InitTemplatePath.
        /// </summary>
        private const string TemplateLibPath3107 = "3107TemplateLib";
        /// <summary>
        /// The 3107 open handler concatenates this straight onto Application.StartupPath and
        /// machineType. TemplatePath3008 is used the same way by the 3008 handler.
        /// </summary>
        private const string TemplatePath3107 = ".\\3107PrintTemplate\\";
        private const string TemplatePath3008 = ".\\3008PrintTemplate\\";
        /// <summary>
        /// StatusShow puts this in the status bar as it is, with no resource lookup. Status3008 is
        /// used the same way.
        /// </summary>
        private const string Status3107 = "3107";
        private const string Status3008 = "3008";
        /// <summary>
        /// Shared by the export save dialog and the import open dialog, so packages are always
        /// written and read as .etpl files.
        /// </summary>
        private const string ImOrExportFileFilter = "etpl files (*.etpl)|*.etpl";
        /// <summary>
        /// Folder of working copies, with one subfolder per machine type. Restore, export and
        /// import all rebuild workingTemplateDir\machineType\fileName and compare against it or
        /// copy to it.
        /// </summary>
        private string workingTemplateDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate");
        /// <summary>
        /// Holds factory copies in the same machine-type layout as the working folder.
        /// OnRestoreFactorySetClick returns at once if this folder does not exist.
        /// </summary>
        private string factoryTemplateDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TemplateUpgrade", "NewTemplate");
        /// <summary>
        /// Created in LoadDockControls. The View menu handlers and btnCloseProperty rely on the
        /// order of its Floaties.
        /// </summary>
        private DockExtender dockExtender;
        /// <summary>
        /// The editor that document commands act on. ToolStripMenuItemNewTemplate_Click and
        /// MainForm_MdiChildActivate assign it. The HasActiveForm guard used by most handlers only
        /// counts children and never looks at this field.
        /// </summary>
        private MakeTemplateForm curForm;
        /// <summary>
        /// Counter for naming new documents. It only increases for the lifetime of the window.
        /// </summary>
        private uint newTemplateIndex;
        /// <summary>
        /// Holds the Tag of the selected tree leaf, a bare docName relative to
        /// templateLibPath\machineType. treeViewTemplate_AfterSelect writes it and the double-click
        /// handler reads it.
        /// </summary>
        private string selectFile;
        /// <summary>
        /// Wraps objects for the property grid using the names in PropertyName.xml. It is null when
        /// that file is missing, and RefreshPropertyGrid and GetProperties then give the grid the
        /// raw objects.
        /// </summary>
        private CustomPropertyManger opm;
        /// <summary>
        /// InitConfig sets this from ConfigFilePath. It is also passed to
        /// curForm.RefreshPropertyValue on every grid edit.
        /// </summary>
        private string propNameFile;
        /// <summary>
        /// Setting the text raises toolStripComboBoxZoom_TextChanged, which zooms curForm when
        /// there is one.
        /// </summary>
        public string ZoomText
        {
            get { return this.toolStripComboBoxZoom.Text; }
            set { this.toolStripComboBoxZoom.Text = value; }
        }
        /// <summary>
        /// Absolute library root, built by InitTemplatePath from Application.StartupPath and
        /// TemplatePath.xml. TemplateConfig.xml is read from this folder, and SetForAuthorLevel
        /// empties the path for users who cannot edit.
        /// </summary>
        private string templateLibPath;
        /// <summary>
        /// Absolute business-object folder taken from TemplatePath.xml. The business-object save
        /// handlers refuse to run when this folder does not exist.
        /// </summary>
        public static string BusinessObjPath;
        /// <summary>
        /// Static input that the constructor copies into languageType, so it must be assigned
        /// before a MainForm is created.
        /// </summary>
        public static LanguageType LanguageType;
        /// <summary>
        /// Mirrors the last object passed to RefreshProperty. Null means the template header itself
        /// is selected.
        /// </summary>
        private object lastSelected = null;
        /// <summary>
        /// Per-window copy of LanguageType, taken at construction. The config folder, the label
        /// filter and the help file all branch on this copy, not on the static field.
        /// </summary>
        private LanguageType languageType;
        /// <summary>
        /// The active configuration family. The constructor reads it from ConfigManager and the
        /// configuration dialog replaces it. It selects the ID file names, the library key and the
        /// status text, and it switches the 5500 and PrintPlatform grid hooks on or off.
        /// </summary>
        public static ConfigType ConfigType;
        /// <summary>
        /// Left unchanged under PrintPlatform. Under the other types it is null when its IDVM file
        /// fails to load.
        /// </summary>
        public static PrintPlatform.TemplateManager.AssistantIdManager AssistantIdManager;
        /// <summary>
        /// The constructor sets this to true. A caller can clear it between construction and Show
        /// to skip the logon and grant editing.
        /// </summary>
        public bool NeedUserVerify;
        /// <summary>
        /// Gets a file added after a successful open or save, and removed after a failed open or
        /// save.
        /// </summary>
        private MruManager mruManager;
        /// <summary>
        /// Supplies the starting ConfigType and is given the new one when the configuration dialog
        /// is confirmed.
        /// </summary>
        private ConfigManager configManger;
        /// <summary>
        /// Static and false by default. It is set from the logon result, or to true when no
        /// verification is required.
        /// </summary>
        private static bool canEdit;
        /// <summary>
        /// Culture passed to TemplateNameService when naming tree leaves. It stays null until the
        /// first LoadTemplate that finds the library folder.
        /// </summary>
        private System.Globalization.CultureInfo templateCulture;

        /// <summary>
        /// Order matters: languageType is copied from the static LanguageType, so that must be set
        /// before construction. ConfigType must come from the config manager before InitConfig,
        /// which reads both.
        /// </summary>
        public MainForm()
        {
            // The controls must exist first, because StatusShow at the end writes
            // toolStripStatusLabelConfigType, which InitializeComponent creates.
            InitializeComponent();

            IsMdiContainer = true;
            newTemplateIndex = 0;
            NeedUserVerify = true;
            languageType = LanguageType;
            configManger = new ConfigManager();
            // Initialize receives this window, and it runs before ConfigType is read back from the
            // manager.
            configManger.Initialize(this);
            ConfigType = configManger.ConfigType;
            InitConfig();
            // Loads the per-user drawing defaults into MakeTemplateForm's static default objects
            // before any document window exists.
            InitUserControlDefaultValue();
            // Shows the status text for the ConfigType chosen above.
            StatusShow();

        } // public MainForm() method end


        /// <summary>
        /// Verification must come before SetForAuthorLevel and Welcome, which both read canEdit.
        /// mruManager is created after Welcome, so no path reachable from Welcome may use it.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The two toolbars and the property panel are attached to the dock extender first,
            // which fixes their Floaties indices.
            LoadDockControls();
            // The drawing surface reports selection changes and geometry edits through these
            // static events. They end in RefreshProperty and RefreshDrawArea on this window.
            DrawArea.EventRefreshProperty += RefreshProperty;
            DrawArea.EventRefreshDrawArea += RefreshDrawArea;
            // When the defaults dialog raises its static event, the drawing defaults are read
            // again.
            DefaultValueForm.EventRefreshDefault += RefreshDefault;
            // MakeTemplateForm asks the shell through these two events whether a template path or
            // business object is already open. IsOpenTemplate also brings the matching window to
            // the front.
            MakeTemplateForm.EventOpenTemplate += IsOpenTemplate;
            MakeTemplateForm.EventOpenBsObj += IsOpenBsObj;
            // The start panel stays hidden until the File menu's guide item shows it.
            panelWizard.Visible = false;

            if(NeedUserVerify)
            {
                Verify();

                // Verify disposes the window when the logon is cancelled. Returning here keeps the
                // rest of Load away from disposed controls.
                if(IsDisposed)
                {
                    return;
                }
            }
            else
            {
                // Without verification, full editing rights are granted.
                canEdit = true;
            }

            SetForAuthorLevel();
            Welcome();

            mruManager = new MruManager();
            mruManager.Initialize(this, toolStripMenuItemMru, ToolStripMenuItemFile, registryPath);
            mruManager.MruOpenEvent += mruManager_MruOpenEvent;
            // Assigns IDFileName and IDVMFileName again for the current ConfigType. It reads
            // nothing else.
            InitConfigType();
            StatusShow();
            // Runs after SetForAuthorLevel, so a user who cannot edit gets the emptied
            // templateLibPath and an empty tree.
            LoadTemplate();
        }

        /// <summary>
        /// When editing is not allowed, the menus and toolbars are disabled and the library path is
        /// cleared, so LoadTemplate shows an empty tree.
        /// </summary>
        private void SetForAuthorLevel()
        {
            // The strips are enabled exactly when canEdit is true.
            bool visible = canEdit;

            menuStrip.Enabled = visible;
            toolStripStandardTools.Enabled = visible;
            toolStripDrawTools.Enabled = visible;

            if(!visible)
            {
                // Besides the strip's own flag, every menu item at every depth is disabled on its
                // own.
                DisableMenuItems(menuStrip.Items);
                templateLibPath = "";
            }
        }

        /// <summary>
        /// Recurses through every drop-down level. Separators and other non-menu items are skipped.
        /// </summary>
        private void DisableMenuItems(ToolStripItemCollection tsic)
        {
            // Count is read once. The loop only changes Enabled, so the collection keeps its size
            // during the loop.
            int count = tsic.Count;

            for(int i = 0; i < count; i++)
            {
                if(tsic[i] is ToolStripMenuItem)
                {
                    tsic[i].Enabled = false;

                    ToolStripMenuItem tsmi = tsic[i] as ToolStripMenuItem;
                    // A leaf item's DropDownItems is empty, so the recursion stops there.
                    DisableMenuItems(tsmi.DropDownItems);
                }
            }
        }

        /// <summary>
        /// Only editors see the start dialog. If it declines to show, no document is created.
        /// </summary>
        private void Welcome()
        {
            if(!canEdit)
            {
                return;
            }

            // The start dialog decides whether it is shown. Init and ShowFrom must both be true
            // before it is displayed modally.
            WizardLogonForm form = new WizardLogonForm();

            if(form.Init() && form.ShowFrom)
            {
                form.ShowDialog();
            }
            else
            {
                form.Dispose();
                return;
            }

            // The dialog's choice decides how the first document is made. Blank reuses the New
            // handler with a null sender and null arguments. Wizard and FromTpl run the same paths
            // as the start panel's links, and None opens nothing.
            switch(form.WizardType)
            {
                case WizardType.Blank:
                    ToolStripMenuItemNewTemplate_Click(null, null);
                    break;
                case WizardType.Wizard:
                    Wizard();
                    break;
                case WizardType.FromTpl:
                    CreateFromTpl();
                    break;
                case WizardType.None:
                    break;
                default: break;
            }
        }

        /// <summary>
        /// The copy is named after the source with "1" added before .xml. For example,
        /// C:\T\Report.xml becomes C:\T\Report1.xml. It is marked changed so that closing asks to
        /// save it rather than leaving the source untouched silently.
        /// </summary>
        private void CreateFromTpl()
        {
            // The second filter lets any file be chosen, but only a successful OpenTemplate
            // produces a window.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";

            if(dialog.ShowDialog() == DialogResult.OK)
            {
                MakeTemplateForm mf = new MakeTemplateForm();
                mf.MdiParent = this;
                mf.IsNewCreate = true;
                // This call passes false as its second argument, unlike the one-argument call used
                // when opening from the library tree.
                bool opened = mf.OpenTemplate(dialog.FileName, false);

                if(opened == false)
                {
                    return;
                }

                // Replace is case-sensitive and removes every ".xml" in the path, not only the
                // extension.
                mf.DocName = dialog.FileName.Replace(".xml", "") + "1.xml";
                mf.IsChanged = true;
                mf.Show();
            }
        }

        /// <summary>
        /// Cancelling the logon disposes the main window. canEdit then keeps its previous value,
        /// which is false unless set earlier.
        /// </summary>
        private void Verify()
        {
            // The logon dialog is modal, and only OK lets the window continue.
            LogonForm form = new LogonForm();

            if(DialogResult.OK != form.ShowDialog())
            {
                Dispose();
                return;
            }

            // Editing rights come from the dialog, not from the logon alone, so a user can log on
            // and still be read-only.
            canEdit = form.CanEdit;
        }

        /// <summary>
        /// Walks every child in MdiChildren order and asks about each changed document with Yes, No
        /// or Cancel. A Yes whose save fails cancels the close at once, and the later documents are
        /// not asked about. A document answered No, or saved, sets e.Cancel to false.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With no open documents there is nothing to save, so closing always proceeds.
            if(!HasActiveForm())
            {
                e.Cancel = false;
                return;
            }

            //close事件由用户触发才有效
            if(e.CloseReason == CloseReason.UserClosing)
            {
                // Only a close started by the user prompts. Any other close reason skips the loop
                // and leaves e.Cancel as it came in.
                foreach(Form frm in MdiChildren)
                {
                    // Unchanged documents keep the No result, so they never block closing.
                    DialogResult result = DialogResult.No;
                    // Children that are not template editors are skipped.
                    MakeTemplateForm mf = frm as MakeTemplateForm;

                    if(null != mf)
                    {
                        if(mf.IsChanged)
                        {
                            result = MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILESAVEORNOT") + " " + mf.DocName + " ?",
                                ResourceManager.GetString("IDS_PRINT_SOFTEXIT"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        }

                        switch(result)
                        {
                            case DialogResult.Yes:
                                // A false result from SaveTemplate is treated like Cancel for the
                                // whole close.
                                bool saved = mf.SaveTemplate();

                                if(saved == false)
                                {
                                    e.Cancel = true;
                                    return;
                                }

                                e.Cancel = false;
                                break;
                            case DialogResult.No:
                                e.Cancel = false;
                                break;
                            // Cancel on any document stops the whole close and asks about no
                            // further documents.
                            case DialogResult.Cancel:
                                e.Cancel = true;
                                return;
                            default: break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies resource strings to the table, colour lump, import, export and restore items
        /// after the base class has loaded its own texts.
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The base runs first, so the assignments below are the last ones this method makes
            // for these items.
            base.LoadCtrlsText();

            //瞬时
            this.ToolStripMenuItemParamTable.Text = ResourceManager.GetString("IDS_PARAM_TABLE");
            this.ToolStripMenuItemChromaTable.Text = ResourceManager.GetString("IDS_A1CCHROMA_TABLE");
            this.toolStripButtonParamTable.ToolTipText = ResourceManager.GetString("IDS_PARAM_TABLE");
            this.toolStripButtonChromaTable.ToolTipText = ResourceManager.GetString("IDS_A1CCHROMA_TABLE");

            //快速
            this.ToolStripMenuItemParamTableEx.Text = ResourceManager.GetString("IDS_PARAM_TABLEEX");
            this.toolStripButtonParamTableEx.ToolTipText = ResourceManager.GetString("IDS_PARAM_TABLEEX");

            this.ToolStripMenuItemColorLump.Text = ResourceManager.GetString("IDS_TOOL_COLOR_LUMP");
            this.toolStripButtonColorLump.ToolTipText = ResourceManager.GetString("IDS_TOOL_COLOR_LUMP");

            this.toolStripButtonImport.Text = ResourceManager.GetString("IDS_MENU_IMPORT");
            this.toolStripButtonExport.Text = ResourceManager.GetString("IDS_MENU_EXPROT");
            this.toolStripMenuItemRestoreFactory.Text = ResourceManager.GetString("IDS_MENU_RESTORE_FACTORY");
        }

        /// <summary>
        /// ConfigFilePath must be set first, since every later step builds its path from it.
        /// InitConfigType must run before InitAssistantIdParse, which reads IDVMFileName.
        /// propNameFile must be set before InitPropName.
        /// </summary>
        private void InitConfig()
        {
            InitConfigFilePath();
            // InitTemplatePath switches on ConfigType, which the constructor or the configuration
            // dialog has set before this runs.
            InitTemplatePath();
            InitConfigType();
            // Reads DataTypeMember.xml from the ConfigFilePath chosen just above, so the converter
            // names follow the language.
            InitDataTypeMember();
            propNameFile = ConfigFilePath + "\\PropertyName.xml";
            InitPropName();
            InitLabelNameFilter();
            InitAssistantIdParse();
        }

        /// <summary>
        /// The assistant ID manager exists only for non-PrintPlatform configurations, and it is set
        /// to null if its IDVM file fails to load. Under PrintPlatform the field is left as it was.
        /// </summary>
        private void InitAssistantIdParse()
        {
            if(ConfigType != ConfigType.PrintPlatform)
            {
                AssistantIdManager = new AssistantIdManager();

                // For example, English under Tpl3107 loads
                // StartupPath\ConfigFile\English\3107_IDVM.xml.
                bool initialized = AssistantIdManager.Init(Path.Combine(ConfigFilePath, IDVMFileName));

                if(initialized == false)
                {
                    AssistantIdManager = null;
                }
            }
        }

        /// <summary>
        /// Reads the library, business-object and default machine-type paths from TemplatePath.xml.
        /// The library key depends on ConfigType; for example, Tpl5500 reads the 5800TemplateLib
        /// entry. Stored values are relative to the startup folder.
        /// </summary>
        private void InitTemplatePath()
        {
            // TemplatePath.xml sits in the ConfigFile root, not in a language subfolder, so every
            // language shares it.
            string configFilePath = Application.StartupPath + "\\ConfigFile\\TemplatePath.xml";

            // Without TemplatePath.xml, the paths and machineType keep their previous values.
            if(!File.Exists(configFilePath))
            {
                return;
            }

            // Only XML and XPath errors are caught here, so each of the three Path entries is
            // expected to exist.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(configFilePath);

                XmlElement root = doc.DocumentElement;
                string templateLibName = string.Empty;

                switch(ConfigType)
                {
                    case ConfigType.PrintPlatform:
                        templateLibName = "TemplateLib";
                        break;
                    case ConfigType.Tpl5500:
                        templateLibName = "5800TemplateLib";
                        break;
                    case ConfigType.Tpl3107:
                        templateLibName = TemplateLibPath3107;
                        break;
                    case ConfigType.Tpl3008:
                        templateLibName = "3008TemplateLib";
                        break;
                    default:
                        templateLibName = "TemplateLib";
                        break;
                }

                // The descendant axis finds a Path element at any depth, and SelectSingleNode
                // returns the first one in document order.
                string templateLibPathElementName = string.Format("descendant::Path[@name='{0}']", templateLibName);
                XmlElement templateLibElement = root.SelectSingleNode(templateLibPathElementName) as XmlElement;
                // For example, a value of TemplateLib gives StartupPath\TemplateLib. The value is
                // appended after a backslash as written, so it has to be relative.
                templateLibPath = Application.StartupPath + "\\" + templateLibElement.GetAttribute("value");
                XmlElement busObjPath = root.SelectSingleNode("descendant::Path[@name='BusinessObj']") as XmlElement;
                BusinessObjPath = Application.StartupPath + "\\" + busObjPath.GetAttribute("value");
                XmlElement defualtPath = root.SelectSingleNode("descendant::Path[@name='DefaultLib']") as XmlElement;
                // A stored DefaultLib value sets machineType, and LoadTemplate then uses it
                // instead of scanning the library.
                machineType = defualtPath.GetAttribute("value");
            }
            catch(XmlException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
            catch(System.Xml.XPath.XPathException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
        }

        /// <summary>
        /// Sets only the two ID file names. An unknown ConfigType keeps the names it had before.
        /// </summary>
        private void InitConfigType()
        {
            switch(ConfigType)
            {
                case ConfigType.PrintPlatform:
                    {
                        InitPrintPlatform();
                        break;
                    }
                case ConfigType.Tpl3107:
                    {
                        Init3107();
                        break;
                    }
                case ConfigType.Tpl3008:
                    {
                        Init3008();
                        break;
                    }
                case ConfigType.Tpl5500:
                    {
                        Init5500();
                        break;
                    }
                default: break;
            }
        }

        /// <summary>
        /// Chinese and English each have their own config folder. Any other language leaves
        /// ConfigFilePath as it was.
        /// </summary>
        private void InitConfigFilePath()
        {
            switch(languageType)
            {
                case LanguageType.Chinese:
                    {
                        ConfigFilePath = Application.StartupPath + "\\ConfigFile\\Chinese";
                        break;
                    }
                case LanguageType.English:
                    {
                        ConfigFilePath = Application.StartupPath + "\\ConfigFile\\English";
                        break;
                    }
                default: break;
            }
        }

        /// <summary>
        /// Sets the static filter string on LabelNameEditor to match the UI language. Any other
        /// language keeps the previous filter.
        /// </summary>
        private void InitLabelNameFilter()
        {
            switch(languageType)
            {
                case LanguageType.Chinese:
                    {
                        PrintPlatform.DrawObjs.LabelNameEditor.LabelNameFilter = "标签";
                        break;
                    }
                case LanguageType.English:
                    {
                        PrintPlatform.DrawObjs.LabelNameEditor.LabelNameFilter = "Label";
                        break;
                    }
                default: break;
            }
        }

        /// <summary>
        /// Repeats the static initial values, so switching back to PrintPlatform after another type
        /// restores the original names.
        /// </summary>
        private void InitPrintPlatform()
        {
            IDFileName = "PrintPlatform_ID.xml";
            IDVMFileName = "PrintPlatform_IDVM.xml";
        }

        private void Init3107()
        {
            IDFileName = ID3107XmlName;
            IDVMFileName = IDVM3107XmlName;
        }

        private void Init3008()
        {
            IDFileName = ID3008XmlName;
            IDVMFileName = IDVM3008XmlName;
        }

        private void Init5500()
        {
            IDFileName = "5500_ID.xml";
            IDVMFileName = "5500_IDVSM.xml";
        }

        /// <summary>
        /// Runs each time InitConfig runs, so a language change reloads the names and a missing
        /// file turns wrapping off.
        /// </summary>
        private void InitPropName()
        {
            if(File.Exists(propNameFile))
            {
                opm = new CustomPropertyManger(propNameFile);
            }
            else
            {
                opm = null;
            }
        }

        /// <summary>
        /// A file that cannot be loaded shows a message and leaves every converter's Names as they
        /// were. A file that loads but lacks any expected Type or Member resets all of them to null
        /// instead.
        /// </summary>
        private void InitDataTypeMember()
        {
            // Read from the language folder, so each language supplies its own member values.
            string memberFile = ConfigFilePath + "\\DataTypeMember.xml";
            XmlDocument doc = new XmlDocument();

            try
            {
                // A missing file is one of the load errors. The message is shown before the error
                // is logged.
                doc.Load(memberFile);
            }
            catch(Exception e)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_FILEERROR"));
                ExceptionLog.WriteToLogFile(e);
                return;
            }

            XmlElement root = doc.DocumentElement;

            try
            {
                // Each helper throws on a missing Type or Member element. If one fails part-way,
                // the arrays set by earlier helpers stay assigned until the catch below clears
                // them.
                InitAligment(root);
                InitLineAligment(root);
                InitBool(root);
                InitDashStyle(root);
                InitDirection(root);
                InitPrintType(root);
                InitCustomProperty(root);
                InitStringTrimming(root);
            }
            catch(Exception e)
            {
                PrintPlatform.DrawObjs.AlignmentConverter.Names = null;
                PrintPlatform.DrawObjs.LineAlignmentConverter.Names = null;
                PrintPlatform.DrawObjs.BoolValueConverter.Names = null;
                PrintPlatform.DrawObjs.DashStyleConverter.Names = null;
                PrintPlatform.TemplateManager.DirectionConverter.Names = null;
                PrintPlatform.TemplateManager.PrintTypeConverter.Names = null;
                PrintPlatform.DrawObjs.TrimmingConverter.Names = null;
                ExceptionLog.WriteToLogFile(e);
            }
        }

        /// <summary>
        /// Every reader below follows one pattern. It selects the Type element by name, then each
        /// Member by name beneath it, and takes the Member's value attribute. A missing element
        /// leaves a null after the as-cast, its GetAttribute call throws, and InitDataTypeMember
        /// catches that.
        /// </summary>
        private static void InitPrintType(XmlElement root)
        {
            XmlElement printTypeElement = root.SelectSingleNode("descendant::Type[@name='PrintType']") as XmlElement;

            XmlElement paginalElement = printTypeElement.SelectSingleNode("descendant::Member[@name='Paginal']") as XmlElement;
            // GetAttribute returns an empty string for a Member that has no value attribute, so
            // that entry becomes empty rather than failing.
            string paginalValue = paginalElement.GetAttribute("value");
            XmlElement serialElement = printTypeElement.SelectSingleNode("descendant::Member[@name='Serial']") as XmlElement;
            string serialValue = serialElement.GetAttribute("value");
            // Names is positional. Keep the order Paginal, Serial.
            PrintPlatform.TemplateManager.PrintTypeConverter.Names = new string[] { paginalValue, serialValue };
        }

        /// <summary>
        /// Follows the same pattern with two members. Direction and PrintType fill converters in
        /// the TemplateManager namespace, while the other readers fill converters in DrawObjs.
        /// </summary>
        private static void InitDirection(XmlElement root)
        {
            XmlElement directionElement = root.SelectSingleNode("descendant::Type[@name='Direction']") as XmlElement;

            XmlElement horizontalElement = directionElement.SelectSingleNode("descendant::Member[@name='Horizontal']") as XmlElement;
            string horizontalValue = horizontalElement.GetAttribute("value");
            XmlElement verticalElement = directionElement.SelectSingleNode("descendant::Member[@name='Vertical']") as XmlElement;
            string verticalValue = verticalElement.GetAttribute("value");
            // Names is positional. Keep the order Horizontal, Vertical.
            PrintPlatform.TemplateManager.DirectionConverter.Names = new string[] { horizontalValue, verticalValue };
        }

        /// <summary>
        /// All six members are required. Member lookups use the descendant axis, so a Member nested
        /// deeper inside the Type still matches, and the first in document order wins.
        /// </summary>
        private static void InitDashStyle(XmlElement root)
        {
            XmlElement dashStyleElement = root.SelectSingleNode("descendant::Type[@name='DashStyle']") as XmlElement;

            XmlElement customElement = dashStyleElement.SelectSingleNode("descendant::Member[@name='Custom']") as XmlElement;
            string customValue = customElement.GetAttribute("value");
            XmlElement dashElement = dashStyleElement.SelectSingleNode("descendant::Member[@name='Dash']") as XmlElement;
            string dashValue = dashElement.GetAttribute("value");
            XmlElement dashDotElement = dashStyleElement.SelectSingleNode("descendant::Member[@name='DashDot']") as XmlElement;
            string dashDotValue = dashDotElement.GetAttribute("value");
            XmlElement dashDotDotElement = dashStyleElement.SelectSingleNode("descendant::Member[@name='DashDotDot']") as XmlElement;
            string dashDotDotValue = dashDotDotElement.GetAttribute("value");
            XmlElement dotElement = dashStyleElement.SelectSingleNode("descendant::Member[@name='Dot']") as XmlElement;
            string dotValue = dotElement.GetAttribute("value");
            XmlElement solidElement = dashStyleElement.SelectSingleNode("descendant::Member[@name='Solid']") as XmlElement;
            string solidValue = solidElement.GetAttribute("value");
            // Names is positional. Keep the order Custom, Dash, DashDot, DashDotDot, Dot, Solid.
            PrintPlatform.DrawObjs.DashStyleConverter.Names = new string[] { customValue, dashValue, dashDotValue, dashDotDotValue, dotValue, solidValue };
        }

        /// <summary>
        /// Reads the two members for the bool converter.
        /// </summary>
        private static void InitBool(XmlElement root)
        {
            XmlElement boolElement = root.SelectSingleNode("descendant::Type[@name='Bool']") as XmlElement;

            XmlElement trueElement = boolElement.SelectSingleNode("descendant::Member[@name='True']") as XmlElement;
            string trueValue = trueElement.GetAttribute("value");
            XmlElement falseElement = boolElement.SelectSingleNode("descendant::Member[@name='False']") as XmlElement;
            string falseValue = falseElement.GetAttribute("value");
            // Names is positional. Keep the order True, False.
            PrintPlatform.DrawObjs.BoolValueConverter.Names = new string[] { trueValue, falseValue };
        }

        /// <summary>
        /// Reads three horizontal alignment members, and the Mid member fills the middle slot.
        /// </summary>
        private static void InitAligment(XmlElement root)
        {
            XmlElement alignmentElement = root.SelectSingleNode("descendant::Type[@name='Alignment']") as XmlElement;

            XmlElement leftElement = alignmentElement.SelectSingleNode("descendant::Member[@name='Left']") as XmlElement;
            string leftValue = leftElement.GetAttribute("value");
            XmlElement midElement = alignmentElement.SelectSingleNode("descendant::Member[@name='Mid']") as XmlElement;
            string midValue = midElement.GetAttribute("value");
            XmlElement rightElement = alignmentElement.SelectSingleNode("descendant::Member[@name='Right']") as XmlElement;
            string rightValue = rightElement.GetAttribute("value");
            // Names is positional. Keep the order Left, Mid, Right.
            PrintPlatform.DrawObjs.AlignmentConverter.Names = new string[] { leftValue, midValue, rightValue };
        }

        /// <summary>
        /// The longest list, with six members, read in the same order they are stored in the array.
        /// </summary>
        private static void InitStringTrimming(XmlElement root)
        {
            XmlElement stringTrimmingElement = root.SelectSingleNode("descendant::Type[@name='StringTrimming']") as XmlElement;

            XmlElement noneElement = stringTrimmingElement.SelectSingleNode("descendant::Member[@name='None']") as XmlElement;
            string noneValue = noneElement.GetAttribute("value");

            XmlElement characterElement = stringTrimmingElement.SelectSingleNode("descendant::Member[@name='Character']") as XmlElement;
            string characterValue = characterElement.GetAttribute("value");

            XmlElement wordElement = stringTrimmingElement.SelectSingleNode("descendant::Member[@name='Word']") as XmlElement;
            string wordValue = wordElement.GetAttribute("value");

            XmlElement ellipsisCharacterElement = stringTrimmingElement.SelectSingleNode("descendant::Member[@name='EllipsisCharacter']") as XmlElement;
            string ellipsisCharacterValue = ellipsisCharacterElement.GetAttribute("value");

            XmlElement ellipsisWordElement = stringTrimmingElement.SelectSingleNode("descendant::Member[@name='EllipsisWord']") as XmlElement;
            string ellipsisWordValue = ellipsisWordElement.GetAttribute("value");

            XmlElement ellipsisPathElement = stringTrimmingElement.SelectSingleNode("descendant::Member[@name='EllipsisPath']") as XmlElement;
            string ellipsisPathValue = ellipsisPathElement.GetAttribute("value");

            // Names is positional. Keep the order None, Character, Word, EllipsisCharacter,
            // EllipsisWord, EllipsisPath.
            PrintPlatform.DrawObjs.TrimmingConverter.Names = new string[] { noneValue, characterValue, wordValue, ellipsisCharacterValue, ellipsisWordValue, ellipsisPathValue };
        }

        /// <summary>
        /// Reads three line-alignment members, kept apart from the horizontal ones that
        /// InitAligment reads.
        /// </summary>
        private static void InitLineAligment(XmlElement root)
        {
            XmlElement lineAlignmentElement = root.SelectSingleNode("descendant::Type[@name='LineAlignment']") as XmlElement;

            XmlElement nearElement = lineAlignmentElement.SelectSingleNode("descendant::Member[@name='Near']") as XmlElement;
            string nearValue = nearElement.GetAttribute("value");
            XmlElement centerElement = lineAlignmentElement.SelectSingleNode("descendant::Member[@name='Center']") as XmlElement;
            string centerValue = centerElement.GetAttribute("value");
            XmlElement farElement = lineAlignmentElement.SelectSingleNode("descendant::Member[@name='Far']") as XmlElement;
            string farValue = farElement.GetAttribute("value");
            // Names is positional. Keep the order Near, Center, Far.
            PrintPlatform.DrawObjs.LineAlignmentConverter.Names = new string[] { nearValue, centerValue, farValue };
        }

        /// <summary>
        /// Unlike the other readers, this one sets two category strings on CustomPropertyManger
        /// rather than a converter array. It runs seventh, so it only assigns them after the six
        /// earlier helpers have succeeded.
        /// </summary>
        private static void InitCustomProperty(XmlElement root)
        {
            XmlElement customPropertyElement = root.SelectSingleNode("descendant::Type[@name='CustomProperty']") as XmlElement;

            XmlElement commonElement = customPropertyElement.SelectSingleNode("descendant::Member[@name='Common']") as XmlElement;
            string commonValue = commonElement.GetAttribute("value");
            XmlElement advanceElement = customPropertyElement.SelectSingleNode("descendant::Member[@name='Advance']") as XmlElement;
            string advanceValue = advanceElement.GetAttribute("value");

            // These two are not reset when another member fails to parse, unlike the converter
            // Names.
            CustomPropertyManger.Common = commonValue;
            CustomPropertyManger.Advance = advanceValue;
        }

        /// <summary>
        /// Loads the per-user defaults for new drawing objects, first creating the file with one
        /// object of each kind if it is missing. When a kind appears more than once, the last one
        /// in the file wins. An empty or unreadable list keeps the current defaults.
        /// </summary>
        private static void InitUserControlDefaultValue()
        {
            string path = DefaultUserSetValuePath;

            if(!File.Exists(path))
            {
                // A missing file is written first, so the read below finds the five default
                // objects.
                CreateDefalutFile(path);
            }

            TemplateReader tr = new TemplateReader();
            ArrayList list = tr.Read(path);

            if(null == list || 0 == list.Count)
            {
                return;
            }

            foreach(object obj in list)
            {
                // Text rects are sorted by their TextType into the edit, label and title defaults.
                // Other TextType values are ignored.
                if(obj is DrawTextRect)
                {
                    switch((obj as DrawTextRect).Type)
                    {
                        case TextType.Edit:
                            MakeTemplateForm.DefaultEdit = obj as DrawTextRect;
                            break;
                        case TextType.Fix:
                            MakeTemplateForm.DefaultLabel = obj as DrawTextRect;
                            break;
                        case TextType.Title:
                            MakeTemplateForm.DefaultTitle = obj as DrawTextRect;
                            break;
                        default: break;
                    }
                }
                else if(obj is DrawPicRect)
                {
                    // Pictures and lines each have a single default slot.
                    MakeTemplateForm.DefaultPicture = obj as DrawPicRect;
                }
                else if(obj is DrawLine)
                {
                    MakeTemplateForm.DefaultLine = obj as DrawLine;
                }
            }
        }

        /// <summary>
        /// Writes one line, one text rect for each of 正文, 标签 and 标题, and one picture, which are
        /// exactly the kinds InitUserControlDefaultValue picks up. The paper size is 210 x 297,
        /// matching A4 in millimetres.
        /// </summary>
        public static void CreateDefalutFile(string file)
        {
            // Static, so it needs no MainForm instance.
            TemplateWriter tw = new TemplateWriter();
            TplHeadInfo tplHeadInfo = new TplHeadInfo();
            tplHeadInfo.Direction = Direction.Vertical;
            tplHeadInfo.IsOnePageTwoReport = false;
            tplHeadInfo.PaperSize = new Size(210, 297);
            tplHeadInfo.PaperType = PaperType.A4;
            // The header fields are fixed: vertical direction, one report per page and serial
            // printing.
            tplHeadInfo.PrintType = PrintType.Serial;
            tplHeadInfo.TemplateName = "默认值";
            ArrayList list = new ArrayList();
            // Every object is created with its constructor defaults, and the file records those
            // defaults.
            DrawLine templateLine = new DrawLine();
            list.Add(templateLine);

            DrawTextRect normalRect = new DrawTextRect();
            normalRect.Type = TextType.Edit;
            list.Add(normalRect);

            DrawTextRect labelRect = new DrawTextRect();
            labelRect.Type = TextType.Fix;
            list.Add(labelRect);

            DrawTextRect titleRect = new DrawTextRect();
            titleRect.Type = TextType.Title;
            list.Add(titleRect);

            DrawPicRect tempPicRect = new DrawPicRect();
            list.Add(tempPicRect);

            // Write is called with the list and header, then Save. Neither result is checked here.
            tw.Write(list, file, tplHeadInfo);
            tw.Save();
        }

        /// <summary>
        /// Takes the name of the first subfolder of the library as the machine type. For example,
        /// ...\TemplateLib\English gives "English". Directory.GetDirectories does not promise any
        /// order.
        /// </summary>
        private void InitMachineType()
        {
            // A missing library folder leaves machineType unchanged.
            if(!Directory.Exists(templateLibPath))
            {
                return;
            }

            string[] dirs = Directory.GetDirectories(templateLibPath);

            if(0 < dirs.Length)
            {
                // LastIndexOfAny accepts either separator. If neither were present, index would be
                // -1 and Substring(0) would keep the whole string.
                int index = dirs[0].LastIndexOfAny(new char[] { '\\', '/' });
                machineType = dirs[0].Substring(index + 1);
            }
        }

        /// <summary>
        /// An empty or unrecognised machine type falls back to en-US.
        /// </summary>
        private void InitTemplateCultureInfo()
        {
            if(string.IsNullOrEmpty(machineType))
            {
                templateCulture = new System.Globalization.CultureInfo("en-US");
                return;
            }

            // The switch compares exact, case-sensitive folder names. For example, "Portugal"
            // selects pt-PT and "PortugueseBrazil" selects pt-BR, while "english" falls to the
            // default.
            switch(machineType)
            {
                case "English":
                    templateCulture = new System.Globalization.CultureInfo("en-US");
                    break;
                case "Chinese":
                    templateCulture = new System.Globalization.CultureInfo("zh-CN");
                    break;
                case "French":
                    templateCulture = new System.Globalization.CultureInfo("fr-FR");
                    break;
                case "Russian":
                    templateCulture = new System.Globalization.CultureInfo("ru-RU");
                    break;
                case "Spanish":
                    templateCulture = new System.Globalization.CultureInfo("es-ES");
                    break;
                case "Portugal":
                    templateCulture = new System.Globalization.CultureInfo("pt-PT");
                    break;
                case "PortugueseBrazil":
                    templateCulture = new System.Globalization.CultureInfo("pt-BR");
                    break;
                case "German":
                    templateCulture = new System.Globalization.CultureInfo("de-DE");
                    break;
                case "Italian":
                    templateCulture = new System.Globalization.CultureInfo("it-IT");
                    break;
                case "Turkish":
                    templateCulture = new System.Globalization.CultureInfo("tr-TR");
                    break;
                case "Polish":
                    templateCulture = new System.Globalization.CultureInfo("pl-PL");
                    break;
                case "Czech":
                    templateCulture = new System.Globalization.CultureInfo("cs-CZ");
                    break;
                default:
                    templateCulture = new System.Globalization.CultureInfo("en-US");
                    break;
            }
        }

        /// <summary>
        /// Each new document takes the next number and numbers are never reused. For example, the
        /// third new template gets the resource name plus "3", and DocName is that name plus
        /// ".xml".
        /// </summary>
        private void ToolStripMenuItemNewTemplate_Click(object sender, EventArgs e)
        {
            // The shell caption is reset to the template title, as the other template-opening
            // paths do.
            Text = ResourceManager.GetString("IDS_PRINT_PRINTTEMPLATE");
            MakeTemplateForm mf = new MakeTemplateForm();
            mf.MdiParent = this;
            // Incremented before use, so the first new document gets number 1.
            ++newTemplateIndex;
            mf.TplHeadInfo.TemplateName = ResourceManager.GetString("IDS_PRINT_NEWTEMPLATE") + newTemplateIndex.ToString();
            mf.DocName = mf.TplHeadInfo.TemplateName + ".xml";
            mf.Text = mf.DocName;
            mf.MakeFormType = MakeFormType.Template;
            mf.IsChanged = true;
            mf.IsNewCreate = true;
            mf.AddStar();

            // The zoom box shows the new form's zoom before the form is shown.
            toolStripComboBoxZoom.Text = mf.GetZoom();

            // curForm is set here rather than left to MdiChildActivate, so RefreshProperty(null)
            // below shows this form's template header.
            curForm = mf;
            RefreshProperty(null);
            mf.Show();
        }

        /// <summary>
        /// Only the active child tracks the ruler and supplies the zoom and grid. Every other child
        /// has ruler tracking switched off.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            MakeTemplateForm mf = null;

            // The loop visits every child and ignores children that are not editors.
            foreach(Form frm in MdiChildren)
            {
                mf = frm as MakeTemplateForm;

                if(null != mf)
                {
                    if(ActiveMdiChild == mf)
                    {
                        curForm = mf;
                        curForm.SetRulerTracking(true);
                        // The caption, zoom and grid are rebuilt from the newly active child.
                        RefreshTitle();
                        toolStripComboBoxZoom.Text = curForm.GetZoom();
                        // LastSelected brings back the object that was selected in that child, or
                        // the template header when it is null.
                        RefreshPropertyGrid(curForm.LastSelected);
                    }
                    else
                    {
                        mf.SetRulerTracking(false);
                        RefreshPropertyGrid(null);
                    }
                }
            }
        }

        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            // Passing null lets the open dialog start at its default folder. The 5800, 3107 and
            // 3008 entries pass a machine-type folder instead.
            OpenTemplate(null);
        }

        private void ToolStripMenuItemSaveAll_Click(object sender, EventArgs e)
        {
            // SaveTemplate results are ignored, and no caption is refreshed here.
            foreach(Form frm in MdiChildren)
            {
                (frm as MakeTemplateForm).SaveTemplate();
            }
        }

        private void ToolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // The caption is updated only when the save succeeded.
            if(curForm.SaveTemplate())
            {
                RefreshTitle();
            }
        }

        private void ToolStripMenuItemPrintTemplate_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Checked after a child is known to exist. With no valid default printer a message is
            // shown and nothing is printed.
            if(!HasValidPrinter())
            {
                return;
            }

            curForm.PrintTemplate();
        }

        private void toolStripBtnID_Click(object sender, EventArgs e)
        {
            // The toolbar ID button shares the menu handler.
            ToolStripMenuItemIDSet_Click(sender, e);
        }

        private void ToolStripMenuItemPreviewTemplate_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            if(!HasValidPrinter())
            {
                return;
            }

            curForm.PreviewTemplate();
        }

        private void ToolStripMenuItemSelect_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(DrawToolType.Pointer);
        }

        private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            // Close goes through MainForm_FormClosing, so unsaved documents are asked about.
            Close();
        }

        private void ToolStripMenuItemTemplateGuide_Click(object sender, EventArgs e)
        {
            // Through its links, the start panel offers the same three choices as the Welcome
            // dialog.
            panelWizard.Visible = true;
        }

        private void Wizard()
        {
            WizardForm dlg = new WizardForm();

            // A cancelled dialog and a missing info object both end without creating a window.
            if(DialogResult.OK != dlg.ShowDialog())
            {
                return;
            }

            if(null == dlg.info)
            {
                return;
            }

            MakeTemplateForm mf = new MakeTemplateForm();
            mf.MdiParent = this;
            // The wizard's info shapes the new document before the numbered name is assigned.
            mf.CreateNewTemplate(dlg.info);
            // Shares the counter with the New handler, so wizard and blank documents are numbered
            // in one sequence.
            ++newTemplateIndex;
            mf.TplHeadInfo.TemplateName = ResourceManager.GetString("IDS_PRINT_NEWTEMPLATE") + newTemplateIndex.ToString();
            mf.DocName = mf.TplHeadInfo.TemplateName + ".xml";
            mf.Text = mf.DocName;
            mf.MakeFormType = MakeFormType.Template;
            mf.IsChanged = true;
            mf.IsNewCreate = true;

            mf.AddStar();

            mf.Show();
            // Called after Show. Unlike the New handler, this path does not set curForm itself.
            RefreshProperty(null);
        }

        private void toolStripMenuItemImportTemplate_Click(object sender, EventArgs e)
        {
            ImportTemplate();
        }

        /// <summary>
        /// Registers a docName under the type element whose name attribute equals tplTypeName in
        /// the library's TemplateConfig.xml. For example, ("Report", "A.xml") appends &lt;Template
        /// docName="A.xml"/&gt; under the element named Report. An unknown type or an existing
        /// entry leaves the file unwritten, and load or save errors are only logged.
        /// </summary>
        private void WriteToConfig(string tplTypeName, string name)
        {
            try
            {
                string configPath = templateLibPath + "\\TemplateConfig.xml";
                XmlDocument doc = new XmlDocument();
                doc.Load(configPath);

                XmlElement tplTypeElement = null;

                //找类型
                foreach(XmlElement ele in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    if(tplTypeName == ele.GetAttribute("name"))
                    {
                        tplTypeElement = ele;
                        break;
                    }
                }

                //此类型存在
                if(tplTypeElement != null)
                {
                    bool tplExist = false;

                    foreach(XmlElement ele in tplTypeElement.ChildNodes.OfType<XmlElement>())
                    {
                        if(name == ele.GetAttribute("docName"))
                        {
                            tplExist = true;
                            break;
                        }
                    }

                    // Duplicates are skipped, so calling this twice adds only one entry.
                    if(!tplExist)
                    {
                        XmlElement tplElement = doc.CreateElement("Template");
                        tplElement.SetAttribute("docName", name);
                        tplTypeElement.AppendChild(tplElement);
                        doc.Save(configPath);
                    }
                }
            }
            catch(Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }

        /// <summary>
        /// Answers whether docName fileName is listed under type tplTypeName. A missing type, a
        /// missing entry and a load error all return false.
        /// </summary>
        private bool HasTplExistInCfg(string tplTypeName, string fileName)
        {
            try
            {
                bool tplExist = false;
                string configPath = templateLibPath + "\\TemplateConfig.xml";
                XmlDocument doc = new XmlDocument();
                doc.Load(configPath);

                XmlElement tplTypeElement = null;

                //找类型
                foreach(XmlElement ele in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    if(tplTypeName == ele.GetAttribute("name"))
                    {
                        tplTypeElement = ele;
                        break;
                    }
                }

                //此类型存在
                if(tplTypeElement != null)
                {
                    // The match is an exact, case-sensitive comparison on the bare docName, not on
                    // a full path.
                    foreach(XmlElement ele in tplTypeElement.ChildNodes.OfType<XmlElement>())
                    {
                        if(fileName == ele.GetAttribute("docName"))
                        {
                            tplExist = true;
                            return tplExist;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Removes the entry whose library path, templateLibPath\machineType\docName, resolves to
        /// the same full path as fileName. The file is saved even when nothing matched. Load or
        /// save errors are logged and swallowed.
        /// </summary>
        private void RefreshTplConfig(string fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                string tplConfigFile = templateLibPath + "\\TemplateConfig.xml";
                doc.Load(tplConfigFile);

                XmlElement tplTypeElement = null;
                XmlElement tplElement = null;

                string tplFileName = string.Empty;
                string tplFilePath = string.Empty;

                // The break below leaves only the inner loop. If several type elements list the
                // same file, the last match wins, and only that one entry is removed.
                foreach(XmlElement ele in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    // A type element with no children cannot hold the entry.
                    if(!ele.HasChildNodes)
                    {
                        continue;
                    }

                    foreach(XmlElement te in ele.ChildNodes.OfType<XmlElement>())
                    {
                        tplFileName = te.GetAttribute("docName");
                        // For example, templateLibPath C:\Lib, machineType English and docName
                        // A.xml give C:\Lib\English\A.xml, which matches a fileName of
                        // C:\Lib\English\A.xml. Entries filed for another machine type never
                        // match.
                        tplFilePath = templateLibPath + "\\" + machineType + "\\" + tplFileName;

                        // Both sides go through GetFullPath so that relative and absolute
                        // spellings of the same file compare equal. The comparison is still
                        // case-sensitive.
                        if(Path.GetFullPath(fileName) != Path.GetFullPath(tplFilePath))
                        {
                            continue;
                        }

                        tplElement = te;
                        tplTypeElement = ele;
                        break;
                    }
                }

                if(null != tplTypeElement && null != tplElement)
                {
                    tplTypeElement.RemoveChild(tplElement);
                }

                doc.Save(tplConfigFile);
            }
            catch(Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return;
            }
        }

        private void toolStripMenuItemExportTemplate_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Saving first makes the exported working file match what is on screen.
            if(!curForm.SaveCurrentTemplate())
            {
                return;
            }

            ExportTemplate();
        }

        private void ToolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Undo can change or clear the selection, so the grid and lastSelected are rebuilt
            // from the form afterwards. Redo, Cut, Paste and Delete do the same.
            curForm.Undo();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Redo();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Cut();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Copy leaves the selection as it was, so the grid is not refreshed.
            curForm.Copy();
        }

        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // A template holds at most one table. Pasting a copied table is refused when one
            // already exists.
            if(curForm.SelectTableForCopy && curForm.HasTable)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_ONLYONETABLE"));
                return;
            }

            curForm.Paste();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemDel_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Delete();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemStdTools_Click(object sender, EventArgs e)
        {
            dockExtender.Floaties[0].Show();
        }

        private void ToolStripMenuItemDrawTools_Click(object sender, EventArgs e)
        {
            dockExtender.Floaties[1].Show();
        }

        private void ToolStripMenuItemTemplateProperties_Click(object sender, EventArgs e)
        {
            dockExtender.Floaties[2].Show();
        }

        private void btnCloseProperty_Click(object sender, EventArgs e)
        {
            // Hidden through the extender. The View menu's properties item shows it again through
            // Floaties[2].
            dockExtender.Hide(pnlPropertyPaper);
        }

        private void toolStripMenuItem25Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Setting the combo text below raises toolStripComboBoxZoom_TextChanged, so the form
            // is zoomed once by value and once by text.
            curForm.Zoom(0.25f);
            toolStripComboBoxZoom.Text = "25%";
        }

        private void toolStripMenuItem50Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Same order as the 25% handler: zoom by value, then set the combo text.
            curForm.Zoom(0.50f);
            toolStripComboBoxZoom.Text = "50%";
        }

        private void toolStripMenuItem75Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Zoom(0.75f);
            toolStripComboBoxZoom.Text = "75%";
        }

        private void toolStripMenuItem100Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // 100% is also the value the open paths write into the combo.
            curForm.Zoom(1.00f);
            toolStripComboBoxZoom.Text = "100%";
        }

        private void toolStripMenuItem125Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Zoom(1.25f);
            toolStripComboBoxZoom.Text = "125%";
        }

        private void toolStripMenuItem150Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Zoom(1.50f);
            toolStripComboBoxZoom.Text = "150%";
        }

        private void toolStripMenuItem175Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Zoom(1.75f);
            toolStripComboBoxZoom.Text = "175%";
        }

        private void toolStripMenuItem200Percent_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.Zoom(2.00f);
            toolStripComboBoxZoom.Text = "200%";
        }

        /// <summary>
        /// Handles typed values and list choices alike. The raw combo text is passed to the form.
        /// </summary>
        private void toolStripComboBoxZoom_TextChanged(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // HasActiveForm only counts children, so curForm can still be null while the first
            // child is being set up.
            if(curForm == null)
            {
                return;
            }

            string text = toolStripComboBoxZoom.Text;
            curForm.Zoom(text);
        }

        private void ToolStripMenuItemEditText_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(DrawToolType.EditRect);
        }

        private void ToolStripMenuItemLine_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(DrawToolType.Line);
        }

        private void ToolStripMenuItemTitle_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(DrawToolType.TitleRect);
        }

        private void ToolStripMenuItemLabel_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(DrawToolType.LableRect);
        }

        private void ToolStripMenuItemPicture_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(DrawToolType.PicRect);
        }

        private void ToolStripMenuItemTable_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // A template holds at most one table.
            if(curForm.HasTable)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_ONLYONETABLE"));
                return;
            }

            InsterTable();
        }

        private void toolStripMenuItemStrip_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // The strip toolbar button forwards here too.
            curForm.SetActiveTool(DrawToolType.Strip);
        }

        private void InsterTable()
        {
            // Checks both the field and the child count before the insert dialog is shown.
            if(curForm != null)
            {
                if(!HasActiveForm())
                {
                    return;
                }

                int width;
                int height;
                width = curForm.TplHeadInfo.PaperSize.Width;
                height = curForm.TplHeadInfo.PaperSize.Height;
                // The insert dialog receives the paper size, so the table can be fitted to the
                // page.
                InsterTableForm form = new InsterTableForm(width, height);

                if(form.ShowDialog() == DialogResult.OK)
                {
                    TablePara tablePara = form.GetTablePara();
                    // Only an OK result inserts a table, using the parameters read back from the
                    // dialog.
                    curForm.InsterTable(tablePara);
                }
            }
        }

        private void toolStripMenuItemTemplateHead_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Head, Body and Tail business objects are all added through one form method, selected
            // by BsObjType.
            curForm.AddNewBsObj(BsObjType.Head);
        }

        private void ToolStripMenuItemBusiness_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.AddNewBsObj(BsObjType.Body);
        }

        private void ToolStripMenuItemTemplateTail_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.AddNewBsObj(BsObjType.Tail);
        }

        private void OnToolStripMenuItemLogoClick(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // A template holds at most one hospital logo, so a second request does nothing.
            if(curForm.HasHospitalLogo)
            {
                return;
            }

            curForm.InsterHospitalLogo();
            // Only the grid is refreshed here. lastSelected is not updated on this path.
            RefreshPropertyGrid(curForm.LastSelected);
        }

        private void OnToolStripButtonParamTableClick(object sender, EventArgs e)
        {
            // The parameter, chroma, extended parameter and colour lump tools all go through
            // ActiveTool.
            ActiveTool(DrawToolType.ParamTable);
        }

        private void OnToolStripButtonChromaTableClick(object sender, EventArgs e)
        {
            ActiveTool(DrawToolType.ChromaTable);
        }

        private void ActiveTool(DrawToolType toolType)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetActiveTool(toolType);
        }

        private void ToolStripMenuItemNewBusinessObj_Click(object sender, EventArgs e)
        {
            Text = ResourceManager.GetString("IDS_PRINT_PRINTTEMPLATE");
            MakeTemplateForm mf = new MakeTemplateForm();
            // No DocName or BsObjInfo is assigned here, so RefreshTitle returns early while
            // BsObjInfo is null.
            mf.Text = "";
            mf.MdiParent = this;
            mf.IsChanged = true;
            mf.MakeFormType = MakeFormType.BusinessObj;
            mf.AddStar();

            mf.Show();
            RefreshTitle();
        }

        private void ToolStripMenuItemSaveBusinessObj_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // The business-object folder must exist. If it is missing, a message is shown and
            // nothing is saved.
            if(!Directory.Exists(BusinessObjPath))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSOBJPATHERROR"));
                return;
            }

            curForm.SaveBussinessObj();
        }

        private void ToolStripMenuItemOpenBsObj_Click(object sender, EventArgs e)
        {
            Text = ResourceManager.GetString("IDS_PRINT_BUSINESS");
            MakeTemplateForm mf = new MakeTemplateForm();
            mf.MdiParent = this;
            // The form stays hidden until the business object loads, and it is disposed if loading
            // fails.
            mf.Hide();
            bool opened = mf.OpenBsObj();

            if(opened)
            {
                mf.MakeFormType = MakeFormType.BusinessObj;
                mf.Show();
                RefreshTitle();
            }
            else
            {
                mf.Dispose();
            }
        }

        private void ToolStripMenuItemSaveAsBsObj_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            if(!Directory.Exists(BusinessObjPath))
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_BUSINESSOBJPATHERROR"));
                return;
            }

            curForm.SaveAsBussinessObj();
        }

        private void ToolStripMenuItemAlignLeft_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Alignment and sizing act on the editor's current selection through ToolFormat.
            curForm.ToolFormat(DrawObjFormat.LeftAlign);
        }

        private void ToolStripMenuItemAlignRight_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.ToolFormat(DrawObjFormat.RightAlign);
        }

        private void ToolStripMenuItemAlignTop_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.ToolFormat(DrawObjFormat.TopAlign);
        }

        private void ToolStripMenuItemAlignBottom_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.ToolFormat(DrawObjFormat.BottomAlign);
        }

        private void ToolStripMenuItemHEqual_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // Equal horizontal spacing has its own form method rather than a ToolFormat value.
            curForm.HorizontalSame();
        }

        private void ToolStripMenuItemVEqual_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.VerticalSame();
        }

        private void ToolStripMenuItemSameHeight_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.ToolFormat(DrawObjFormat.SameHeight);
        }

        private void ToolStripMenuItemSameWidth_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.ToolFormat(DrawObjFormat.SameWidth);
        }

        private void ToolStripMenuItemSameSize_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.ToolFormat(DrawObjFormat.SameSize);
        }

        private void ToolStripMenuItemIDSet_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.SetID();
        }

        private void ToolStripMenuItemLoadTemplateLib_Click(object sender, EventArgs e)
        {
            TplLibInfoForm form = new TplLibInfoForm();
            // The library dialog starts at templateLibPath. Confirming it switches machineType and
            // rebuilds the tree for that machine type.
            form.RootDir = templateLibPath;

            if(DialogResult.OK != form.ShowDialog())
            {
                return;
            }

            machineType = form.MachineTypeName;
            LoadTemplate();
        }

        /// <summary>
        /// Configuration, status and library are reloaded even when the dialog is cancelled. The
        /// open document then re-reads its IDs and assistant IDs under the new configuration.
        /// </summary>
        private void ToolStripMenuItemConfig_Click(object sender, EventArgs e)
        {
            ConfigTypeForm form = new ConfigTypeForm();

            if(DialogResult.OK == form.ShowDialog())
            {
                ConfigType = form.ConfigType;
                configManger.ConfigType = ConfigType;
            }

            // InitConfig re-reads every config file. languageType has not changed, so only the
            // parts that depend on ConfigType can differ.
            InitConfig();
            StatusShow();
            LoadTemplate();

            if(!HasActiveForm())
            {
                return;
            }

            curForm.RefreshIDAndAssistantID();
            // Passing lastSelected runs the PrintID text refresh again for the selected object
            // before the grid is rebuilt.
            RefreshProperty(lastSelected);
        }

        /// <summary>
        /// Defaults are re-read after the dialog, since it may have rewritten the defaults file.
        /// </summary>
        private void ToolStripMenuItemDefaultValue_Click(object sender, EventArgs e)
        {
            DefaultValueForm form = new DefaultValueForm();
            form.ShowDialog();
            InitUserControlDefaultValue();
        }

        private void ToolStripMenuItemSave5500Plus_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // The 5500 save is refused outside the Tpl5500 configuration.
            if(ConfigType.Tpl5500 != ConfigType)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_CONFIGERROR"));
                return;
            }

            // On success the file goes to the recent list. On failure any stale entry is removed.
            if(curForm.Save5500Plus())
            {
                RefreshTitle();
                mruManager.Add(curForm.DocName);
            }
            else
            {
                mruManager.Remove(curForm.DocName);
            }
        }

        /// <summary>
        /// Resizes the selected picture to the fixed size for its kind, but only under the Tpl5500
        /// configuration. A one-page-two-report layout uses the smaller table entry. Pictures that
        /// are neither Hist nor Scatter keep their size.
        /// </summary>
        private void Default55TplPicSize()
        {
            if(ConfigType.Tpl5500 != ConfigType)
            {
                return;
            }

            if(lastSelected is DrawPicRect)
            {
                // Without a form or header, the normal size is used.
                bool onePageTwoReport = false;

                if(null != curForm && null != curForm.TplHeadInfo)
                {
                    onePageTwoReport = curForm.TplHeadInfo.IsOnePageTwoReport;
                }

                PicSizeType picSizeType = onePageTwoReport ? PicSizeType.SmallOne : PicSizeType.Normal;

                //单位mm
                const double dm = 25.4;

                // The size tables are indexed by the PicSizeType value, so the order of that enum
                // must match the order of the entries in HistPicInfoArray and ScatterPicInfoArray.
                int histPixeWidth = Tpl55Converter.HistPicInfoArray[(int)picSizeType].Width;
                int histPixeHeight = Tpl55Converter.HistPicInfoArray[(int)picSizeType].Height;
                int scatterPixeWidth = Tpl55Converter.ScatterPicInfoArray[(int)picSizeType].Width;
                int scatterPixeHeight = Tpl55Converter.ScatterPicInfoArray[(int)picSizeType].Height;

                // Converts a pixel size at 72 per inch into whole millimetres, mm = 25.4 * px /
                // 72. For example, 288 px gives 101.6, which Convert.ToInt32 rounds to 102. An
                // exact .5 rounds to the even neighbour.
                int histWidth = Convert.ToInt32(dm * histPixeWidth / 72);
                int histHeight = Convert.ToInt32(dm * histPixeHeight / 72);
                int scatterWidth = Convert.ToInt32(dm * scatterPixeWidth / 72);
                int scatterHeight = Convert.ToInt32(dm * scatterPixeHeight / 72);

                DrawPicRect curPicRect = lastSelected as DrawPicRect;

                // The picture kind comes from its IDVM value, and it is looked up again for the
                // scatter test.
                if(PicType.Hist == Tpl55Converter.GetPicType(curPicRect.IDVM))
                {
                    curPicRect.SetWidth(histWidth);
                    curPicRect.SetHeight(histHeight);
                }
                else if(PicType.Scatter == Tpl55Converter.GetPicType(curPicRect.IDVM))
                {
                    curPicRect.SetWidth(scatterWidth);
                    curPicRect.SetHeight(scatterHeight);
                }
            }
        }

        /// <summary>
        /// The toolbar buttons below reuse the matching menu handlers, so the guards and refreshes
        /// live in one place.
        /// </summary>
        private void toolStripBtnSelect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSelect_Click(sender, e);
        }

        private void toolStripBtnLine_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemLine_Click(sender, e);
        }

        private void toolStripBtnTitleRect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemTitle_Click(sender, e);
        }

        private void toolStripBtnLabelRect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemLabel_Click(sender, e);
        }

        private void toolStripBtnEditRect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemEditText_Click(sender, e);
        }

        private void toolStripBtnPic_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemPicture_Click(sender, e);
        }

        private void toolStripBtnTable_Click(object sender, EventArgs e)
        {
            // Reaches the one-table check in the menu handler.
            ToolStripMenuItemTable_Click(sender, e);
        }

        private void toolStripButtonStrip_Click(object sender, EventArgs e)
        {
            toolStripMenuItemStrip_Click(sender, e);
        }

        private void toolStripBtnLeft_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignLeft_Click(sender, e);
        }

        private void toolStripBtnRight_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignRight_Click(sender, e);
        }

        private void toolStripBtnTop_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignTop_Click(sender, e);
        }

        private void toolStripBtnBottom_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignBottom_Click(sender, e);
        }

        private void toolStripBtnSameWidth_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSameWidth_Click(sender, e);
        }

        private void toolStripBtnSameHeight_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSameHeight_Click(sender, e);
        }

        private void toolStripBtnSameSize_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSameSize_Click(sender, e);
        }

        private void toolStripBtnNew_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemNewTemplate_Click(sender, e);
        }

        private void toolStripBtnOpen_Click(object sender, EventArgs e)
        {
            toolStripMenuItemOpen_Click(sender, e);
        }

        private void toolStripBtnSave_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSave_Click(sender, e);
        }

        private void ToolStripMenuItemDelTemplate_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // DocName is read before DeleteTemplate, which may change the form. The tree is
            // reloaded before the config entry is removed.
            string fileName = curForm.DocName;
            curForm.DeleteTemplate();
            // Mono raises no MdiChildActivate as the deleted window goes, so the window left
            // active is taken up here.
            MainForm_MdiChildActivate(this, EventArgs.Empty);
            // Reloads only while the library tab is selected.
            RefreshTplLib();
            RefreshTplConfig(fileName);
        }

        private void toolStripBtnPrint_Click(object sender, EventArgs e)
        {
            // The print and preview buttons reach the printer check through the menu handlers.
            ToolStripMenuItemPrintTemplate_Click(sender, e);
        }

        private void toolStripBtnPreview_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemPreviewTemplate_Click(sender, e);
        }

        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemUndo_Click(sender, e);
        }

        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemRedo_Click(sender, e);
        }

        private void toolStripBtnEqualHDis_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemHEqual_Click(sender, e);
        }

        private void toolStripBtnEqualVDis_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemVEqual_Click(sender, e);
        }

        private void toolStripBtnDelete_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemDelTemplate_Click(sender, e);
        }

        /// <summary>
        /// Builds a two-level tree from TemplateConfig.xml: type elements at the top and their
        /// Template entries below. Each leaf's Tag holds the bare docName, which the selection and
        /// double-click handlers join back onto the library folder.
        /// </summary>
        private void FillDirectoryTree(TreeView tvw, string rootDirectoryName)
        {
            // The tree is cleared before loading, so a load error leaves it empty or partly built.
            tvw.Nodes.Clear();

            try
            {
                XmlDocument doc = new XmlDocument();
                string templateConfigFile = Path.Combine(templateLibPath, "TemplateConfig.xml");
                doc.Load(templateConfigFile);

                // A root with no children gives an empty tree, and InitTemplatePathName is not
                // called.
                if(!doc.DocumentElement.HasChildNodes)
                {
                    return;
                }

                Dictionary<string, string> templatePathNameMap = new Dictionary<string, string>();

                foreach(XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    // Whitespace, comments and other nodes that are not elements are skipped.
                    XmlElement typeElement = node as XmlElement;

                    if(typeElement == null)
                    {
                        continue;
                    }

                    TreeNode typeNode = new TreeNode(typeElement.GetAttribute("name"));

                    // A type element with no Template children is never added to the tree.
                    if(typeElement.HasChildNodes)
                    {
                        // The report type is looked up from the element's name attribute before
                        // any Aliase replaces the node text. The lookup therefore never sees the
                        // alias.
                        TemplateRprtType tplRptType = TemplateNameService.GetTemplateRprtRprtType(typeNode.Text);

                        foreach(XmlElement ele in typeElement.ChildNodes.OfType<XmlElement>())
                        {
                            string fileName = ele.GetAttribute("docName");
                            // The full path is the key export and import look the name up by.
                            string filePath = Path.GetFullPath(Path.Combine(rootDirectoryName, fileName));
                            // Here the header that was read is only tested for null.
                            TplHeadInfo templateInfo = TemplateReader.ReadTemplateInfo(filePath);

                            // Entries whose template header cannot be read are left out of the
                            // tree rather than failing the whole load.
                            if(null == templateInfo)
                            {
                                continue;
                            }

                            // The leaf text comes from TemplateNameService for the report type,
                            // path and templateCulture, so it can differ from the docName.
                            string templateName = TemplateNameService.GetTemplateName(tplRptType, filePath, templateCulture);
                            TreeNode tplNode = new TreeNode(templateName);

                            // Dictionary.Add throws on a duplicate path. The outer catch then logs
                            // it, leaves the nodes built so far in the tree, and skips
                            // InitTemplatePathName.
                            templatePathNameMap.Add(filePath, templateName);

                            tplNode.Tag = fileName;
                            typeNode.Nodes.Add(tplNode);
                        }

                        // GetAttribute returns an empty string when Aliase is absent, and the name
                        // attribute then stays as the node text.
                        string aliase = typeElement.GetAttribute("Aliase");

                        if(aliase != string.Empty)
                        {
                            typeNode.Text = aliase;
                        }

                        tvw.Nodes.Add(typeNode);
                    }
                }

                // The path-to-name map is handed over only after the whole file has been read
                // without error.
                TemplateNameService.InitTemplatePathName(templatePathNameMap);
            }
            catch(Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }

        /// <summary>
        /// A missing library folder clears the tree. A non-editor has templateLibPath set to empty,
        /// so this is also how the library is hidden from non-editors.
        /// </summary>
        private void LoadTemplate()
        {
            if(!Directory.Exists(templateLibPath))
            {
                treeViewTemplate.Nodes.Clear();
                return;
            }

            if(string.IsNullOrEmpty(machineType))
            {
                // An empty machineType is taken from the first library subfolder. It is empty, for
                // example, when TemplatePath.xml is absent or its DefaultLib value is empty.
                InitMachineType();
            }

            // The culture is computed only once. A later change of machineType, for example from
            // the library dialog, does not recompute it here.
            if(null == templateCulture)
            {
                InitTemplateCultureInfo();
            }

            // For example, C:\App\TemplateLib and English give C:\App\TemplateLib\English, and
            // leaf docNames are resolved inside that folder.
            string rootDirectoryName = templateLibPath + "\\" + machineType;
            FillDirectoryTree(treeViewTemplate, rootDirectoryName);
        }

        private void treeViewTemplate_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                string root = templateLibPath + "\\";
                MakeTemplateForm mf = new MakeTemplateForm();
                mf.MdiParent = this;
                // The child stays hidden until the file opens. A selected type node leaves
                // selectFile null, so nothing is loaded.
                mf.Hide();

                if(null != selectFile && 0 != selectFile.Length)
                {
                    // selectFile is relative to the machine-type subfolder of the library,
                    // matching how FillDirectoryTree built the leaves.
                    string file = root + machineType + "\\" + selectFile;
                    bool opened = mf.OpenTemplate(file);

                    if(opened)
                    {
                        // A successful open goes to the recent list. A failure is removed from the
                        // list and the window is closed.
                        mruManager.Add(file);
                        mf.Show();
                    }
                    else
                    {
                        mruManager.Remove(file);
                        mf.Close();
                    }
                }
            }
            catch(Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
        }

        /// <summary>
        /// Ignores clicks that reach no node.
        /// </summary>
        private void treeViewTemplate_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(null == e.Node)
            {
                return;
            }

            if(null == e.Node.Nodes)
            {
                return;
            }

            // Only a node without children counts as a template. Selecting a type node clears
            // selectFile, so a double-click on it opens nothing.
            selectFile = null;

            if(0 == e.Node.Nodes.Count)
            {
                // Leaves hold their docName in Tag, which FillDirectoryTree sets.
                selectFile = e.Node.Tag.ToString();
            }
        }

        /// <summary>
        /// Checks only the default printer settings.
        /// </summary>
        private static bool HasValidPrinter()
        {
            // A new PrinterSettings describes the default printer, and IsValid tells whether its
            // printer name designates a valid printer.
            PrinterSettings ps = new PrinterSettings();

            if(ps.IsValid)
            {
                return true;
            }

            MessageBox.Show(ResourceManager.GetString("IDS_PRINT_NOVALIDPRINTER"));
            return false;
        }

        /// <summary>
        /// With no selected object, the grid shows the template header of the current form. With no
        /// current form, it shows nothing.
        /// </summary>
        private void RefreshPropertyGrid(object o)
        {
            if(null == curForm)
            {
                propertyGrid.SelectedObject = null;
                return;
            }

            if(null == o)
            {
                // The template header is wrapped by the property manager when PropertyName.xml was
                // loaded, and shown raw otherwise.
                propertyGrid.SelectedObject = opm != null
                    ? opm.GetObjectPropertyCollection(curForm.TplHeadInfo)
                                                  : (object)curForm.TplHeadInfo;
            }
            else
            {
                propertyGrid.SelectedObject = GetProperties(o);
            }

            // The sort is set again on every refresh, so each selection opens categorized.
            propertyGrid.PropertySort = PropertySort.Categorized;
        }

        /// <summary>
        /// Tables and colour lumps are shown in the grid as they are. Every other object is wrapped
        /// by the custom property manager when PropertyName.xml was loaded.
        /// </summary>
        private object GetProperties(object obj)
        {
            // For example, a DrawLine is wrapped when opm is loaded, while a TableBase is returned
            // unchanged either way.
            bool wrapForGrid = !(obj is TableBase) && (!(obj is DrawColorLump));

            return wrapForGrid == false
                ? obj
                : opm != null ? opm.GetObjectPropertyCollection(obj) : obj;
        }

        /// <summary>
        /// Any non-null object passed here must be a DrawObject, because of the cast below. If it
        /// carries a PrintID, the active form's text is refreshed from that ID before the grid is
        /// rebuilt.
        /// </summary>
        private void RefreshProperty(object o)
        {
            // lastSelected is kept in step with the grid, because DefaultID, Default55TplPicSize
            // and the selection-changed handler read it.
            lastSelected = o;

            if((null != lastSelected)
                && (!string.IsNullOrEmpty(((DrawObject)lastSelected).PrintID)))
            {
                curForm.ChangeTextByStrId(((DrawObject)lastSelected).PrintID);
            }

            RefreshPropertyGrid(o);
        }

        /// <summary>
        /// A null directory opens the dialog at its default location. The form stays hidden until
        /// the load succeeds.
        /// </summary>
        private void OpenTemplate(DirectoryInfo dirInfo)
        {
            Text = ResourceManager.GetString("IDS_PRINT_PRINTTEMPLATE");
            MakeTemplateForm mf = new MakeTemplateForm();
            mf.MdiParent = this;
            mf.Hide();
            bool opened = mf.OpenTemplate(dirInfo);

            if(opened)
            {
                // A newly opened document starts at 100%.
                toolStripComboBoxZoom.Text = "100%";
                mf.Text = mf.DocName;
                mf.Show();
                mruManager.Add(mf.DocName);
            }
            else
            {
                // On failure, the form's DocName is removed from the recent list before the form
                // is disposed.
                mruManager.Remove(mf.DocName);
                mf.Dispose();
            }
        }

        /// <summary>
        /// An edit that leaves an object out of the page is reverted by a single Undo.
        /// </summary>
        private void RefreshDrawArea()
        {
            if(!HasActiveForm())
            {
                return;
            }

            if(curForm.IsOutOffRange())
            {
                curForm.Undo();
            }
        }

        /// <summary>
        /// Order matters: apply the value, undo it if it pushed an object off the page, resize 5500
        /// pictures, mark the document changed, and then rebuild the grid so the grid shows any
        /// undo or resize.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.RefreshPropertyValue(e, propNameFile);

            //修改属性影响到绘图位置
            RefreshDrawArea();
            //modify 5500+模板

            if(ConfigType.Tpl5500 == ConfigType)
            {
                Default55TplPicSize();
            }

            curForm.IsChanged = true;
            curForm.AddStar();

            // The rebuild uses the form's LastSelected, not the lastSelected field, so an undo
            // that changed the selection shows in the grid.
            RefreshPropertyGrid(curForm.LastSelected);
        }

        /// <summary>
        /// A file that fails to open is dropped from the recent list, so stale paths disappear.
        /// </summary>
        private void mruManager_MruOpenEvent(object sender, MruFileOpenEventArgs e)
        {
            Text = ResourceManager.GetString("IDS_PRINT_PRINTTEMPLATE");
            MakeTemplateForm mf = new MakeTemplateForm();
            mf.MdiParent = this;
            // The file is opened directly by its path, with no dialog.
            bool opened = mf.OpenTemplate(e.FileName);

            if(opened)
            {
                toolStripComboBoxZoom.Text = "100%";
                // On this path the shell's caption, not the child's, is set to the DocName.
                Text = mf.DocName;
                mf.Show();
                mruManager.Add(e.FileName);
            }
            else
            {
                mf.Dispose();
                mruManager.Remove(e.FileName);
            }

            // The grid is reset to the header whether or not the open succeeded.
            RefreshProperty(null);
        }

        /// <summary>
        /// 判断是否有子窗口已经打开，通过判断已经打开窗口的名称。
        /// </summary>
        public bool IsOpenBsObj(string name, BsObjType bt)
        {
            bool result = false;

            // The foreach casts every child to MakeTemplateForm. A match needs both the exact name
            // and the same BsType.
            foreach(MakeTemplateForm mfrm in MdiChildren)
            {
                if((null != mfrm.BsObjInfo)
                    && (mfrm.BsObjInfo.Name == name))
                {
                    if(mfrm.BsObjInfo.BsType == bt)
                    {
                        return true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Paths are compared after GetFullPath. A match brings that window to the front.
        /// </summary>
        public bool IsOpenTemplate(string name)
        {
            bool result = false;

            foreach(MakeTemplateForm mfrm in MdiChildren)
            {
                // Children without a DocName are skipped.
                if(!string.IsNullOrEmpty(mfrm.DocName)
                    && (Path.GetFullPath(mfrm.DocName) == Path.GetFullPath(name)))
                {
                    mfrm.Activate();
                    return true;
                }
            }

            return result;
        }

        /// <summary>
        /// Attach order fixes the Floaties indices used by the View menu: 0 is the standard tools,
        /// 1 is the drawing tools, and 2 is the property panel.
        /// </summary>
        private void LoadDockControls()
        {
            dockExtender = new DockExtender(this);
            IFloaty floaty = dockExtender.Attach(toolStripStandardTools, toolStripStandardTools, null);
            // The two toolbars get DockOnInside false. The property panel keeps the extender's
            // default, is dragged by label, and uses splitter1.
            floaty.DockOnInside = false;
            floaty.Docking += floaty_Docking;
            floaty = dockExtender.Attach(toolStripDrawTools, toolStripDrawTools, null);
            floaty.DockOnInside = false;
            floaty.Docking += floaty_Docking;
            floaty = dockExtender.Attach(pnlPropertyPaper, label, splitter1);
            floaty.Text = "";
            floaty.Docking += floaty_Docking;
        }

        /// <summary>
        /// Keeps the menu and status strip on the outside edges after a floating bar docks.
        /// </summary>
        private void floaty_Docking(object sender, EventArgs e)
        {
            menuStrip.SendToBack();
            statusStrip.SendToBack();
            // After the strips are pushed back, BringToFront acts on this window itself.
            BringToFront();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs reloads the tree when the library tab is the one selected.
            RefreshTplLib();
        }

        /// <summary>
        /// Index 1 is the library tab holding treeViewTemplate. The tree is only reloaded while
        /// that tab is shown.
        /// </summary>
        private void RefreshTplLib()
        {
            if(1 == tabControl1.SelectedIndex)
            {
                LoadTemplate();
            }
        }

        /// <summary>
        /// True whenever any MDI child exists. This does not check curForm.
        /// </summary>
        private bool HasActiveForm()
        {
            if(0 < MdiChildren.Length)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A template window is captioned with its full path, and a business-object window with the
        /// object's name.
        /// </summary>
        private void RefreshTitle()
        {
            if(!HasActiveForm())
            {
                return;
            }

            switch(curForm.MakeFormType)
            {
                case MakeFormType.Template:
                    // GetFullPath resolves a relative DocName, such as a new document's numbered
                    // name, against the current directory.
                    curForm.Text = Path.GetFullPath(curForm.DocName);
                    Text = ResourceManager.GetString("IDS_PRINT_PRINTTEMPLATE");
                    break;
                case MakeFormType.BusinessObj:
                    if(null == curForm.BsObjInfo)
                    {
                        return;
                    }

                    curForm.Text = curForm.BsObjInfo.Name;
                    Text = ResourceManager.GetString("IDS_PRINT_BUSINESS");
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Fills a PrintID only when it is empty. Lines and 标题 text get a common ID. 标签 and 正文 text
        /// stay without one.
        /// </summary>
        private void DefaultID()
        {
            DrawObject dObj = lastSelected as DrawObject;

            if(null == dObj)
            {
                return;
            }

            if(!string.IsNullOrEmpty(dObj.PrintID))
            {
                return;
            }

            if(lastSelected is DrawLine)
            {
                DrawLine line = lastSelected as DrawLine;

                if(null != line)
                {
                    // For example, a newly drawn line with an empty PrintID gets
                    // PRINTID_COMMON_LINE, while a line that already has an ID keeps it.
                    line.PrintID = "PRINTID_COMMON_LINE";
                }
            }
            else if(lastSelected is DrawTextRect)
            {
                DrawTextRect tr = lastSelected as DrawTextRect;

                if(null != tr)
                {
                    switch(tr.Type)
                    {
                        case TextType.Fix:
                        case TextType.Edit:
                            break;
                        case TextType.Title:
                            {
                                tr.PrintID = "PRINTID_COMMON_TITLE";
                                break;
                            }
                        default: break;
                    }
                }
            }
        }

        /// <summary>
        /// Any change of grid selection while a drawing object is selected marks the document as
        /// changed, whether or not a value was edited.
        /// </summary>
        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            //修改对象属性使其发生变化
            if(lastSelected is DrawObject)
            {
                curForm.IsChanged = true;
                curForm.AddStar();
            }

            // PrintID defaults are filled only under PrintPlatform.
            if(ConfigType.PrintPlatform == ConfigType)
            {
                DefaultID();
            }

            //modify 5500+模板
            if(ConfigType.Tpl5500 == ConfigType)
            {
                Default55TplPicSize();
            }
        }

        /// <summary>
        /// Under Tpl5500 the resource text has every "5500" shown as "5800". For example, "Config
        /// 5500" becomes "Config 5800".
        /// </summary>
        private void StatusShow()
        {
            switch(ConfigType)
            {
                case ConfigType.PrintPlatform:
                    toolStripStatusLabelConfigType.Text = ResourceManager.GetString("IDS_PRINT_CONFIGPRINTPLATFORM");
                    break;
                case ConfigType.Tpl3107:
                    toolStripStatusLabelConfigType.Text = Status3107;
                    break;
                case ConfigType.Tpl3008:
                    toolStripStatusLabelConfigType.Text = Status3008;
                    break;
                case ConfigType.Tpl5500:
                    string config5500Text = ResourceManager.GetString("IDS_PRINT_CONFIG5500");
                    string config5800Text = config5500Text.Replace("5500", "5800");
                    toolStripStatusLabelConfigType.Text = config5800Text;
                    break;
                default:
                    // An unknown ConfigType shows the configuration-error text.
                    toolStripStatusLabelConfigType.Text = ResourceManager.GetString("IDS_PRINT_CONFIGERROR");
                    break;
            }
        }

        private void RefreshDefault()
        {
            // Target of DefaultValueForm's static refresh event, so the defaults are read again
            // whenever that form raises it.
            InitUserControlDefaultValue();
        }

        private void btnCloseWizard_Click(object sender, EventArgs e)
        {
            panelWizard.Visible = false;
        }

        private void linkLblBlank_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The start-panel links reuse the same creation paths as the Welcome dialog.
            ToolStripMenuItemNewTemplate_Click(sender, e);
        }

        private void linkLblWizard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Wizard();
        }

        private void linkLblFromTpl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CreateFromTpl();
        }

        /// <summary>
        /// Writes ShowWelcome=true to the application config. If the key is missing, the resulting
        /// exception is logged.
        /// </summary>
        private void ToolStripMenuItemShowWelcome_Click(object sender, EventArgs e)
        {
            // Opens the executable's own config file, not a per-user file.
            System.Configuration.Configuration cfg = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);

            try
            {
                cfg.AppSettings.Settings["ShowWelcome"].Value = "true";
                cfg.Save();
            }
            catch(Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
        }

        private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            AboutDialog about = new AboutDialog();
            about.ShowDialog();
        }

        /// <summary>
        /// The English help file is used only for English. Every other language gets the default
        /// file. Nothing happens when the file is absent.
        /// </summary>
        private void toolStripMenuItemContent_Click(object sender, EventArgs e)
        {
            // The leading .\ keeps the second part from being rooted, so Path.Combine keeps the
            // startup folder in front of it.
            string helpFileName = Path.Combine(Application.StartupPath, ".\\Help\\CustomTemplateHelp.chm");

            if(LanguageType.English == languageType)
            {
                helpFileName = Path.Combine(Application.StartupPath, ".\\Help\\CustomTemplateHelp-en.chm");
            }

            if(File.Exists(helpFileName))
            {
                Help.ShowHelp(this, helpFileName);
            }
        }

        private void ToolStripMenuItemOpen5800_Click(object sender, EventArgs e)
        {
            string path = Application.StartupPath + ".\\5800PrintTemplate\\" + machineType;
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // Opens the dialog at the 5800 folder for the current machine type.
            OpenTemplate(dirInfo);
        }

        private void TemplateToolStripMenuItemOpen3107_Click(object sender, EventArgs e)
        {
            string path = Application.StartupPath + TemplatePath3107 + machineType;
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            OpenTemplate(dirInfo);
        }

        private void TemplateToolStripMenuItemSave3107_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // The 3107 save requires the Tpl3107 configuration.
            if(ConfigType.Tpl3107 != ConfigType)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_CONFIGERROR"));
                return;
            }

            if(curForm.Save3107Tpl())
            {
                RefreshTitle();
                mruManager.Add(curForm.DocName);
            }
            else
            {
                mruManager.Remove(curForm.DocName);
            }
        }

        private void TemplateToolStripMenuItemOpen3008_Click(object sender, EventArgs e)
        {
            string path = Application.StartupPath + TemplatePath3008 + machineType;
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            OpenTemplate(dirInfo);
        }

        private void TemplateToolStripMenuItemSave3008_Click(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            // The 3008 save requires the Tpl3008 configuration. Success and failure update the
            // recent list as in the 3107 handler.
            if(ConfigType.Tpl3008 != ConfigType)
            {
                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_CONFIGERROR"));
                return;
            }

            if(curForm.Save3107Tpl())
            {
                RefreshTitle();
                mruManager.Add(curForm.DocName);
            }
            else
            {
                mruManager.Remove(curForm.DocName);
            }
        }

        /// <summary>
        /// Restore runs in this order: the factory folder exists, an open document is chosen, that
        /// document is the working copy, a factory copy exists, the user confirms, and then the
        /// copy is made. Any failed step returns without touching files.
        /// </summary>
        private void OnRestoreFactorySetClick(object sender, EventArgs e)
        {
            try
            {
                if(!Directory.Exists(factoryTemplateDir))
                {
                    return;
                }

                string templateFile = string.Empty;

                if(null != curForm)
                {
                    // GetFileFullPath turns the editor's DocName into a full path, and an empty
                    // result is treated as no document chosen.
                    templateFile = PrintFileSystemOperator.GetFileFullPath(curForm.DocName);
                }

                if(string.IsNullOrEmpty(templateFile))
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_RESTORE_SELECT_TEMPLATE"));
                    return;
                }

                // Only the file name is kept, so the same name can be looked up in the working
                // folder and the factory folder.
                string templateFileName = PrintFileSystemOperator.GetFileName(templateFile);

                if(string.IsNullOrEmpty(templateFileName))
                {
                    return;
                }

                string currentMachineType = machineType;   //当前机器类型
                // The template may be restored only if it is the working copy for the current
                // machine type, that is workingTemplateDir\machineType\file. The case-insensitive
                // match is needed because paths may differ only in case.
                string workTemplateFile = Path.Combine(workingTemplateDir, currentMachineType, templateFileName);

                if(!string.Equals(workTemplateFile, templateFile, StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_RESTORE_SELECT_WORKING_TEMPLATE"));
                    return;
                }

                // The factory copy sits at the same relative place under factoryTemplateDir. For
                // example, PrintTemplate\English\A.xml pairs with
                // TemplateUpgrade\NewTemplate\English\A.xml.
                string newTemplateDir = Path.Combine(factoryTemplateDir, currentMachineType);
                // Access rights on the factory folder are widened before its contents are checked
                // or read.
                PrintFileSystemOperator.SetDirEveryoneFullCtrl(newTemplateDir, true);
                string newTemplateFile = Path.Combine(newTemplateDir, templateFileName);

                if(!File.Exists(newTemplateFile))
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_RESTORE_SELECT_WORKING_TEMPLATE"));
                    return;
                }

                if(DialogResult.OK != MessageBox.Show(this, ResourceManager.GetString("IDS_RESTORE_CONFIRM"),
                    ResourceManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel))
                {
                    return;
                }

                // The factory file overwrites the working copy. The open editor then reloads, so
                // it shows the restored content instead of the stale one.
                PrintFileSystemOperator.CopyFile(newTemplateFile, workTemplateFile, true, true);
                curForm.RefreshTemplate();
            }
            catch(ArgumentException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
            catch(Exception ex)
             {
                ExceptionLog.WriteToLogFile(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void ExportTemplate()
        {
            try
            {
                string templateFile = string.Empty;

                if(null != curForm)
                {
                    // The open document supplies only the file name. The path that gets exported
                    // is rebuilt from workingTemplateDir.
                    templateFile = PrintFileSystemOperator.GetFileFullPath(curForm.DocName);
                }

                if(string.IsNullOrEmpty(templateFile))
                {
                    MessageBox.Show(ResourceManager.GetString("IDS_EXPORT_SELECT_TEMPLATE"));
                    return;
                }

                string templateFileName = PrintFileSystemOperator.GetFileName(templateFile);

                if(string.IsNullOrEmpty(templateFileName))
                {
                    return;
                }

                string currentMachineMachine = machineType;
                // Export packs the working copy for the current machine type, not the path the
                // editor opened. The export handler therefore saves the current template first.
                string workTemplateFile = Path.Combine(workingTemplateDir, currentMachineMachine, templateFileName);

                using(var sfDialog = new SaveFileDialog())
                {
                    sfDialog.Filter = ImOrExportFileFilter;
                    // The suggested file name is "category_templateName", both taken from the
                    // working file name.
                    string initFileName = string.Format("{0}_{1}",
                        TemplateConfigService.Instance.GetCategory(templateFileName), TemplateNameService.TryGetTemplateName(workTemplateFile));
                    // For example, category Cat and template name Name give the suggestion
                    // Cat_Name, and the dialog adds the .etpl extension of the selected filter.
                    sfDialog.FileName = initFileName;

                    if(DialogResult.OK != sfDialog.ShowDialog(this))
                    {
                        return;
                    }

                    string exportFile = sfDialog.FileName;

                    // A false result shows the export-failure message. Exceptions go to the catch
                    // below.
                    if(!CompressExportFile(workTemplateFile, exportFile))
                    {
                        MessageBox.Show(this, ResourceManager.GetString("IDS_NOTE_EXPORT_FAIL"), ResourceManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                    }
                }
            }
            catch(Exception ex)
             {
                ExceptionLog.WriteToLogFile(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Packs workingTemplateFile into exportFile and then widens access rights on the result.
        /// Empty arguments, a failed pack, and non-critical exceptions all return false.
        /// </summary>
        private bool CompressExportFile(string workTemplateFile, string exportFile)
        {
            if(string.IsNullOrEmpty(workTemplateFile) || string.IsNullOrEmpty(exportFile))
            {
                return false;
            }

            try
            {
                PrintZipCompression zipCompression = new PrintZipCompression();

                if(!zipCompression.CompressFile(workTemplateFile, exportFile))
                {
                    return false;
                }

                // Access rights are widened only after the package has been written.
                PrintFileSystemOperator.SetFileEveryoneFullCtrl(exportFile);
                return true;
            }
            catch(Exception ex)
             {
                ExceptionLog.WriteToLogFile(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
        }

        private bool PrepareImportTemplate(string importFile, out string temporaryDir)
        {
            // temporaryDir is assigned before the folder is created, and even when a later step
            // fails. This lets the caller's finally block delete whatever was created.
            temporaryDir = string.Empty;

            if(string.IsNullOrEmpty(importFile))
            {
                return false;
            }

            // Access rights on the package are widened before its folder is read and before it is
            // unpacked.
            PrintFileSystemOperator.SetFileEveryoneFullCtrl(importFile);
            string currentDir = string.Empty;

            // The package's own folder becomes the parent of the extract folder.
            if(!PrintFileSystemOperator.TryGetDirPath(importFile, out currentDir) || string.IsNullOrEmpty(currentDir))
            {
                return false;
            }

            // The extract folder sits beside the imported file and is named ImportTempDir_
            // followed by a 14-digit yyyyMMddHHmmss stamp. Two imports started in the same second
            // get the same folder.
            temporaryDir = Path.Combine(currentDir, string.Format("{0}_{1}", "ImportTempDir", DateTime.Now.ToString("yyyyMMddHHmmss")));

            // If the folder cannot be created, false is returned with temporaryDir already set.
            if(!PrintFileSystemOperator.CreateDir(temporaryDir, true))
            {
                return false;
            }

            PrintZipCompression zipCompress = new PrintZipCompression();

            // The whole package is unpacked into the extract folder.
            if(!zipCompress.DecompressFolder(importFile, temporaryDir))
            {
                return false;
            }

            return true;
        }

        private void ImportTemplate()
        {
            // Declared outside the try, so the finally block sees whatever PrepareImportTemplate
            // assigned.
            string temporaryDir = string.Empty;

            try
            {
                using(OpenFileDialog openFileDlg = new OpenFileDialog())
                {
                    openFileDlg.Filter = ImOrExportFileFilter;

                    if(openFileDlg.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    // Directory.GetFiles searches only the top level of the extract folder, not
                    // its subfolders.
                    string importFile = openFileDlg.FileName;
                    // A file that doesn't unpack as a package is refused as one holding no template.
                    string[] workingTemplateFiles = PrepareImportTemplate(importFile, out temporaryDir)
                        ? Directory.GetFiles(temporaryDir, "*.xml") : null;

                    if(null == workingTemplateFiles || workingTemplateFiles.Length <= 0)
                    {
                        MessageBox.Show(this, ResourceManager.GetString("IDS_NOTE_IMPORT_EXCEPTION"),
                            ResourceManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                        return;
                    }

                    // Only the first *.xml found in the package is imported. Any others are
                    // ignored.
                    string workingTemplateFile = workingTemplateFiles[0];
                    // Only the file name carries over. The target is the working copy with that
                    // name for the current machine type.
                    string workingTemplateFileName = PrintFileSystemOperator.GetFileName(workingTemplateFile);
                    string currentMachineMachine = machineType;
                    // An import may only replace a template that already exists in the working
                    // folder for the current machine type. Unknown file names are refused.
                    string factoryTemplateFile = Path.Combine(workingTemplateDir, currentMachineMachine, workingTemplateFileName);

                    if(!File.Exists(factoryTemplateFile))
                    {
                        MessageBox.Show(this, ResourceManager.GetString("IDS_NOTE_IMPORT_NOTSUPPORT_TEMPLATE"),
                            ResourceManager.GetString("IDS_SET_TIP_CAPTION_HINT"));
                        return;
                    }

                    // The category and the template name fill the two placeholders of the
                    // confirmation text.
                    string category = TemplateConfigService.Instance.GetCategory(workingTemplateFileName);
                    string templateName = TemplateNameService.TryGetTemplateName(factoryTemplateFile);

                    if(DialogResult.OK != MessageBox.Show(this,
                        string.Format(ResourceManager.GetString("IDS_NOTE_IMPORT_CONFIRM"), category, templateName),
                        ResourceManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel))
                    {
                        return;
                    }

                    // The unpacked file overwrites the working copy. A failed copy ends without a
                    // message.
                    if(!PrintFileSystemOperator.CopyFile(workingTemplateFile, factoryTemplateFile, true, false))
                    {
                        return;
                    }

                    // As an export does, the copy's access rights are widened where the system
                    // keeps them; the reload below doesn't wait on that.
                    PrintFileSystemOperator.SetFileEveryoneFullCtrl(factoryTemplateFile);

                    // If the replaced template is open, its window is activated and reloaded.
                    // MainForm_MdiChildActivate is what sets curForm to that window.
                    if(ActivateMdiChildForm(factoryTemplateFile) && null != curForm)
                    {
                        curForm.RefreshTemplate();
                    }
                }
            }
            catch(Exception ex)
             {
                ExceptionLog.WriteToLogFile(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // The extract folder is removed on every path out of the import, including cancel
                // and failure.
                if(!string.IsNullOrEmpty(temporaryDir))
                {
                    PrintFileSystemOperator.DeleteDir(temporaryDir, true);
                }
            }
        }

        /// <summary>
        /// Finds the open editor whose DocName resolves to templatePath, ignoring case, and
        /// activates it. It returns false when none matches, and then ActivateMdiChild receives
        /// null.
        /// </summary>
        private bool ActivateMdiChildForm(string templatePath)
        {
            if(string.IsNullOrEmpty(templatePath))
            {
                return false;
            }

            if(null == this.MdiChildren || this.MdiChildren.Length <= 0)
            {
                return false;
            }

            try
            {
                MakeTemplateForm frmToActivate = null;

                foreach(var form in this.MdiChildren)
                {
                    MakeTemplateForm mForm = form as MakeTemplateForm;

                    if(null == mForm)
                    {
                        continue;
                    }

                    // Each DocName is made into a full path before the comparison, so a relative
                    // DocName can still match.
                    string docName = PrintFileSystemOperator.GetFileFullPath(mForm.DocName);

                    if(string.IsNullOrEmpty(docName) || !string.Equals(templatePath, docName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    frmToActivate = mForm;
                    break;
                }

                this.ActivateMdiChild(frmToActivate);
                return (null != frmToActivate);
            }
            catch(Exception ex)
             {
                ExceptionLog.WriteToLogFile(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// The new barcode becomes the selection, so the grid is refreshed to show it.
        /// </summary>
        private void OnToolStripInsertBarcodeClick(object sender, EventArgs e)
        {
            if(!HasActiveForm())
            {
                return;
            }

            curForm.InsertBarcode();
            this.RefreshPropertyGrid(curForm.LastSelected);
        }

        private void OnToolStripButtonParamTableExClick(object sender, EventArgs e)
        {
            ActiveTool(DrawToolType.ParamTableEx);
        }

        private void OnToolStripButtonColorLumpClick(object sender, EventArgs e)
        {
            ActiveTool(DrawToolType.ColorLump);
        }

        /// <summary>
        /// Standard form disposal: the designer components first, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Resources supply text, images and positions per culture, and the
        /// form events, menu items and toolbar buttons are wired to the handlers above. tabControl1
        /// starts on index 1, the library tab that RefreshTplLib checks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTemplateGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemNewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemPrintTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPreviewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRestoreFactory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMru = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemStdTools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDrawTools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTemplateProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem25Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem50Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem75Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem100Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem125Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem150Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem175Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem200Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemInster = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEditText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTable = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemParamTable = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemParamTableEx = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemChromaTable = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHospitalLogo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBarcode = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemColorLump = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFormate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemHEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemVEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemSameWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSameHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSameSize = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDefaultValue = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemShowWelcome = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemContent = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelConfigType = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStandardTools = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripComboBoxZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDrawTools = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLine = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTitleRect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLabelRect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnEditRect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnPic = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonParamTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonParamTableEx = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonChromaTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLogo = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnInsertBarcode = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonColorLump = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnEqualHDis = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnEqualVDis = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnSameWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSameHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSameSize = new System.Windows.Forms.ToolStripButton();
            this.pnlPropertyPaper = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.treeViewTemplate = new System.Windows.Forms.TreeView();
            this.btnCloseProperty = new System.Windows.Forms.Button();
            this.label = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolStripStatusLabelConfig = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelCongig = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelWizard = new System.Windows.Forms.Panel();
            this.linkLblFromTpl = new System.Windows.Forms.LinkLabel();
            this.linkLblWizard = new System.Windows.Forms.LinkLabel();
            this.linkLblBlank = new System.Windows.Forms.LinkLabel();
            this.btnCloseWizard = new System.Windows.Forms.Button();
            this.lblWizard = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStripStandardTools.SuspendLayout();
            this.toolStripDrawTools.SuspendLayout();
            this.pnlPropertyPaper.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panelWizard.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemEdit,
            this.ToolStripMenuItemView,
            this.ToolStripMenuItemInster,
            this.ToolStripMenuItemFormate,
            this.ToolStripMenuItemSet,
            this.ToolStripMenuItemHelp});
            this.menuStrip.Name = "menuStrip";
            // 
            // ToolStripMenuItemFile
            // 
            resources.ApplyResources(this.ToolStripMenuItemFile, "ToolStripMenuItemFile");
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTemplateGuide,
            this.toolStripSeparator1,
            this.ToolStripMenuItemNewTemplate,
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemSave,
            this.ToolStripMenuItemSaveAll,
            this.ToolStripMenuItemDelTemplate,
            this.toolStripSeparator19,
            this.toolStripMenuItemImportTemplate,
            this.toolStripMenuItemExportTemplate,
            this.toolStripSeparator2,
            this.ToolStripMenuItemPrintTemplate,
            this.ToolStripMenuItemPreviewTemplate,
            this.toolStripSeparator10,
            this.toolStripMenuItemRestoreFactory,
            this.toolStripSeparator3,
            this.toolStripMenuItemMru,
            this.toolStripSeparator17,
            this.ToolStripMenuItemExit});
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            // 
            // ToolStripMenuItemTemplateGuide
            // 
            resources.ApplyResources(this.ToolStripMenuItemTemplateGuide, "ToolStripMenuItemTemplateGuide");
            this.ToolStripMenuItemTemplateGuide.Name = "ToolStripMenuItemTemplateGuide";
            this.ToolStripMenuItemTemplateGuide.Click += new System.EventHandler(this.ToolStripMenuItemTemplateGuide_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // ToolStripMenuItemNewTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemNewTemplate, "ToolStripMenuItemNewTemplate");
            this.ToolStripMenuItemNewTemplate.Name = "ToolStripMenuItemNewTemplate";
            this.ToolStripMenuItemNewTemplate.Click += new System.EventHandler(this.ToolStripMenuItemNewTemplate_Click);
            // 
            // toolStripMenuItemOpen
            // 
            resources.ApplyResources(this.toolStripMenuItemOpen, "toolStripMenuItemOpen");
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripMenuItemSave
            // 
            resources.ApplyResources(this.toolStripMenuItemSave, "toolStripMenuItemSave");
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.ToolStripMenuItemSave_Click);
            // 
            // ToolStripMenuItemSaveAll
            // 
            resources.ApplyResources(this.ToolStripMenuItemSaveAll, "ToolStripMenuItemSaveAll");
            this.ToolStripMenuItemSaveAll.Name = "ToolStripMenuItemSaveAll";
            this.ToolStripMenuItemSaveAll.Click += new System.EventHandler(this.ToolStripMenuItemSaveAll_Click);
            // 
            // ToolStripMenuItemDelTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemDelTemplate, "ToolStripMenuItemDelTemplate");
            this.ToolStripMenuItemDelTemplate.Name = "ToolStripMenuItemDelTemplate";
            this.ToolStripMenuItemDelTemplate.Click += new System.EventHandler(this.ToolStripMenuItemDelTemplate_Click);
            // 
            // toolStripSeparator19
            // 
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // toolStripMenuItemImportTemplate
            // 
            resources.ApplyResources(this.toolStripMenuItemImportTemplate, "toolStripMenuItemImportTemplate");
            this.toolStripMenuItemImportTemplate.Name = "toolStripMenuItemImportTemplate";
            this.toolStripMenuItemImportTemplate.Click += new System.EventHandler(this.toolStripMenuItemImportTemplate_Click);
            // 
            // toolStripMenuItemExportTemplate
            // 
            resources.ApplyResources(this.toolStripMenuItemExportTemplate, "toolStripMenuItemExportTemplate");
            this.toolStripMenuItemExportTemplate.Name = "toolStripMenuItemExportTemplate";
            this.toolStripMenuItemExportTemplate.Click += new System.EventHandler(this.toolStripMenuItemExportTemplate_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // ToolStripMenuItemPrintTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemPrintTemplate, "ToolStripMenuItemPrintTemplate");
            this.ToolStripMenuItemPrintTemplate.Name = "ToolStripMenuItemPrintTemplate";
            this.ToolStripMenuItemPrintTemplate.Click += new System.EventHandler(this.ToolStripMenuItemPrintTemplate_Click);
            // 
            // ToolStripMenuItemPreviewTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemPreviewTemplate, "ToolStripMenuItemPreviewTemplate");
            this.ToolStripMenuItemPreviewTemplate.Name = "ToolStripMenuItemPreviewTemplate";
            this.ToolStripMenuItemPreviewTemplate.Click += new System.EventHandler(this.ToolStripMenuItemPreviewTemplate_Click);
            // 
            // toolStripSeparator10
            // 
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // toolStripMenuItemRestoreFactory
            // 
            resources.ApplyResources(this.toolStripMenuItemRestoreFactory, "toolStripMenuItemRestoreFactory");
            this.toolStripMenuItemRestoreFactory.Name = "toolStripMenuItemRestoreFactory";
            this.toolStripMenuItemRestoreFactory.Click += new System.EventHandler(this.OnRestoreFactorySetClick);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripMenuItemMru
            // 
            resources.ApplyResources(this.toolStripMenuItemMru, "toolStripMenuItemMru");
            this.toolStripMenuItemMru.Name = "toolStripMenuItemMru";
            // 
            // toolStripSeparator17
            // 
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // ToolStripMenuItemExit
            // 
            resources.ApplyResources(this.ToolStripMenuItemExit, "ToolStripMenuItemExit");
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
            // 
            // ToolStripMenuItemEdit
            // 
            resources.ApplyResources(this.ToolStripMenuItemEdit, "ToolStripMenuItemEdit");
            this.ToolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemUndo,
            this.ToolStripMenuItemRedo,
            this.toolStripSeparator4,
            this.ToolStripMenuItemCut,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste1,
            this.ToolStripMenuItemDel});
            this.ToolStripMenuItemEdit.Name = "ToolStripMenuItemEdit";
            // 
            // ToolStripMenuItemUndo
            // 
            resources.ApplyResources(this.ToolStripMenuItemUndo, "ToolStripMenuItemUndo");
            this.ToolStripMenuItemUndo.Name = "ToolStripMenuItemUndo";
            this.ToolStripMenuItemUndo.Click += new System.EventHandler(this.ToolStripMenuItemUndo_Click);
            // 
            // ToolStripMenuItemRedo
            // 
            resources.ApplyResources(this.ToolStripMenuItemRedo, "ToolStripMenuItemRedo");
            this.ToolStripMenuItemRedo.Name = "ToolStripMenuItemRedo";
            this.ToolStripMenuItemRedo.Click += new System.EventHandler(this.ToolStripMenuItemRedo_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // ToolStripMenuItemCut
            // 
            resources.ApplyResources(this.ToolStripMenuItemCut, "ToolStripMenuItemCut");
            this.ToolStripMenuItemCut.Name = "ToolStripMenuItemCut";
            this.ToolStripMenuItemCut.Click += new System.EventHandler(this.ToolStripMenuItemCut_Click);
            // 
            // ToolStripMenuItemCopy
            // 
            resources.ApplyResources(this.ToolStripMenuItemCopy, "ToolStripMenuItemCopy");
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste1
            // 
            resources.ApplyResources(this.ToolStripMenuItemPaste1, "ToolStripMenuItemPaste1");
            this.ToolStripMenuItemPaste1.Name = "ToolStripMenuItemPaste1";
            this.ToolStripMenuItemPaste1.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ToolStripMenuItemDel
            // 
            resources.ApplyResources(this.ToolStripMenuItemDel, "ToolStripMenuItemDel");
            this.ToolStripMenuItemDel.Name = "ToolStripMenuItemDel";
            this.ToolStripMenuItemDel.Click += new System.EventHandler(this.ToolStripMenuItemDel_Click);
            // 
            // ToolStripMenuItemView
            // 
            resources.ApplyResources(this.ToolStripMenuItemView, "ToolStripMenuItemView");
            this.ToolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemStdTools,
            this.ToolStripMenuItemDrawTools,
            this.ToolStripMenuItemTemplateProperties,
            this.toolStripSeparator6,
            this.toolStripMenuItem25Percent,
            this.toolStripMenuItem50Percent,
            this.toolStripMenuItem75Percent,
            this.toolStripMenuItem100Percent,
            this.toolStripMenuItem125Percent,
            this.toolStripMenuItem150Percent,
            this.toolStripMenuItem175Percent,
            this.toolStripMenuItem200Percent});
            this.ToolStripMenuItemView.Name = "ToolStripMenuItemView";
            // 
            // ToolStripMenuItemStdTools
            // 
            resources.ApplyResources(this.ToolStripMenuItemStdTools, "ToolStripMenuItemStdTools");
            this.ToolStripMenuItemStdTools.Name = "ToolStripMenuItemStdTools";
            this.ToolStripMenuItemStdTools.Click += new System.EventHandler(this.ToolStripMenuItemStdTools_Click);
            // 
            // ToolStripMenuItemDrawTools
            // 
            resources.ApplyResources(this.ToolStripMenuItemDrawTools, "ToolStripMenuItemDrawTools");
            this.ToolStripMenuItemDrawTools.Name = "ToolStripMenuItemDrawTools";
            this.ToolStripMenuItemDrawTools.Click += new System.EventHandler(this.ToolStripMenuItemDrawTools_Click);
            // 
            // ToolStripMenuItemTemplateProperties
            // 
            resources.ApplyResources(this.ToolStripMenuItemTemplateProperties, "ToolStripMenuItemTemplateProperties");
            this.ToolStripMenuItemTemplateProperties.Name = "ToolStripMenuItemTemplateProperties";
            this.ToolStripMenuItemTemplateProperties.Click += new System.EventHandler(this.ToolStripMenuItemTemplateProperties_Click);
            // 
            // toolStripSeparator6
            // 
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripMenuItem25Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem25Percent, "toolStripMenuItem25Percent");
            this.toolStripMenuItem25Percent.Name = "toolStripMenuItem25Percent";
            this.toolStripMenuItem25Percent.Click += new System.EventHandler(this.toolStripMenuItem25Percent_Click);
            // 
            // toolStripMenuItem50Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem50Percent, "toolStripMenuItem50Percent");
            this.toolStripMenuItem50Percent.Name = "toolStripMenuItem50Percent";
            this.toolStripMenuItem50Percent.Click += new System.EventHandler(this.toolStripMenuItem50Percent_Click);
            // 
            // toolStripMenuItem75Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem75Percent, "toolStripMenuItem75Percent");
            this.toolStripMenuItem75Percent.Name = "toolStripMenuItem75Percent";
            this.toolStripMenuItem75Percent.Click += new System.EventHandler(this.toolStripMenuItem75Percent_Click);
            // 
            // toolStripMenuItem100Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem100Percent, "toolStripMenuItem100Percent");
            this.toolStripMenuItem100Percent.Name = "toolStripMenuItem100Percent";
            this.toolStripMenuItem100Percent.Click += new System.EventHandler(this.toolStripMenuItem100Percent_Click);
            // 
            // toolStripMenuItem125Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem125Percent, "toolStripMenuItem125Percent");
            this.toolStripMenuItem125Percent.Name = "toolStripMenuItem125Percent";
            this.toolStripMenuItem125Percent.Click += new System.EventHandler(this.toolStripMenuItem125Percent_Click);
            // 
            // toolStripMenuItem150Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem150Percent, "toolStripMenuItem150Percent");
            this.toolStripMenuItem150Percent.Name = "toolStripMenuItem150Percent";
            this.toolStripMenuItem150Percent.Click += new System.EventHandler(this.toolStripMenuItem150Percent_Click);
            // 
            // toolStripMenuItem175Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem175Percent, "toolStripMenuItem175Percent");
            this.toolStripMenuItem175Percent.Name = "toolStripMenuItem175Percent";
            this.toolStripMenuItem175Percent.Click += new System.EventHandler(this.toolStripMenuItem175Percent_Click);
            // 
            // toolStripMenuItem200Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem200Percent, "toolStripMenuItem200Percent");
            this.toolStripMenuItem200Percent.Name = "toolStripMenuItem200Percent";
            this.toolStripMenuItem200Percent.Click += new System.EventHandler(this.toolStripMenuItem200Percent_Click);
            // 
            // ToolStripMenuItemInster
            // 
            resources.ApplyResources(this.ToolStripMenuItemInster, "ToolStripMenuItemInster");
            this.ToolStripMenuItemInster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSelect,
            this.toolStripSeparator7,
            this.ToolStripMenuItemLine,
            this.ToolStripMenuItemTitle,
            this.ToolStripMenuItemLabel,
            this.ToolStripMenuItemEditText,
            this.ToolStripMenuItemPicture,
            this.ToolStripMenuItemTable,
            this.ToolStripMenuItemParamTable,
            this.ToolStripMenuItemParamTableEx,
            this.ToolStripMenuItemChromaTable,
            this.ToolStripMenuItemHospitalLogo,
            this.toolStripMenuItemBarcode,
            this.ToolStripMenuItemColorLump});
            this.ToolStripMenuItemInster.Name = "ToolStripMenuItemInster";
            // 
            // ToolStripMenuItemSelect
            // 
            resources.ApplyResources(this.ToolStripMenuItemSelect, "ToolStripMenuItemSelect");
            this.ToolStripMenuItemSelect.Name = "ToolStripMenuItemSelect";
            this.ToolStripMenuItemSelect.Click += new System.EventHandler(this.ToolStripMenuItemSelect_Click);
            // 
            // toolStripSeparator7
            // 
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // ToolStripMenuItemLine
            // 
            resources.ApplyResources(this.ToolStripMenuItemLine, "ToolStripMenuItemLine");
            this.ToolStripMenuItemLine.Name = "ToolStripMenuItemLine";
            this.ToolStripMenuItemLine.Click += new System.EventHandler(this.ToolStripMenuItemLine_Click);
            // 
            // ToolStripMenuItemTitle
            // 
            resources.ApplyResources(this.ToolStripMenuItemTitle, "ToolStripMenuItemTitle");
            this.ToolStripMenuItemTitle.Name = "ToolStripMenuItemTitle";
            this.ToolStripMenuItemTitle.Click += new System.EventHandler(this.ToolStripMenuItemTitle_Click);
            // 
            // ToolStripMenuItemLabel
            // 
            resources.ApplyResources(this.ToolStripMenuItemLabel, "ToolStripMenuItemLabel");
            this.ToolStripMenuItemLabel.Name = "ToolStripMenuItemLabel";
            this.ToolStripMenuItemLabel.Click += new System.EventHandler(this.ToolStripMenuItemLabel_Click);
            // 
            // ToolStripMenuItemEditText
            // 
            resources.ApplyResources(this.ToolStripMenuItemEditText, "ToolStripMenuItemEditText");
            this.ToolStripMenuItemEditText.Name = "ToolStripMenuItemEditText";
            this.ToolStripMenuItemEditText.Click += new System.EventHandler(this.ToolStripMenuItemEditText_Click);
            // 
            // ToolStripMenuItemPicture
            // 
            resources.ApplyResources(this.ToolStripMenuItemPicture, "ToolStripMenuItemPicture");
            this.ToolStripMenuItemPicture.Name = "ToolStripMenuItemPicture";
            this.ToolStripMenuItemPicture.Click += new System.EventHandler(this.ToolStripMenuItemPicture_Click);
            // 
            // ToolStripMenuItemTable
            // 
            resources.ApplyResources(this.ToolStripMenuItemTable, "ToolStripMenuItemTable");
            this.ToolStripMenuItemTable.Name = "ToolStripMenuItemTable";
            this.ToolStripMenuItemTable.Click += new System.EventHandler(this.ToolStripMenuItemTable_Click);
            // 
            // ToolStripMenuItemParamTable
            // 
            resources.ApplyResources(this.ToolStripMenuItemParamTable, "ToolStripMenuItemParamTable");
            this.ToolStripMenuItemParamTable.Name = "ToolStripMenuItemParamTable";
            this.ToolStripMenuItemParamTable.Click += new System.EventHandler(this.OnToolStripButtonParamTableClick);
            // 
            // ToolStripMenuItemParamTableEx
            // 
            resources.ApplyResources(this.ToolStripMenuItemParamTableEx, "ToolStripMenuItemParamTableEx");
            this.ToolStripMenuItemParamTableEx.Image = global::CustomPrintTemplate.Properties.Resources.ToolStripMenuItemParamTable_Image;
            this.ToolStripMenuItemParamTableEx.Name = "ToolStripMenuItemParamTableEx";
            this.ToolStripMenuItemParamTableEx.Click += new System.EventHandler(this.OnToolStripButtonParamTableExClick);
            // 
            // ToolStripMenuItemChromaTable
            // 
            resources.ApplyResources(this.ToolStripMenuItemChromaTable, "ToolStripMenuItemChromaTable");
            this.ToolStripMenuItemChromaTable.Name = "ToolStripMenuItemChromaTable";
            this.ToolStripMenuItemChromaTable.Click += new System.EventHandler(this.OnToolStripButtonChromaTableClick);
            // 
            // ToolStripMenuItemHospitalLogo
            // 
            resources.ApplyResources(this.ToolStripMenuItemHospitalLogo, "ToolStripMenuItemHospitalLogo");
            this.ToolStripMenuItemHospitalLogo.Name = "ToolStripMenuItemHospitalLogo";
            this.ToolStripMenuItemHospitalLogo.Click += new System.EventHandler(this.OnToolStripMenuItemLogoClick);
            // 
            // toolStripMenuItemBarcode
            // 
            resources.ApplyResources(this.toolStripMenuItemBarcode, "toolStripMenuItemBarcode");
            this.toolStripMenuItemBarcode.Name = "toolStripMenuItemBarcode";
            // 
            // ToolStripMenuItemColorLump
            // 
            resources.ApplyResources(this.ToolStripMenuItemColorLump, "ToolStripMenuItemColorLump");
            this.ToolStripMenuItemColorLump.Image = global::CustomPrintTemplate.Properties.Resources.ColorLump;
            this.ToolStripMenuItemColorLump.Name = "ToolStripMenuItemColorLump";
            this.ToolStripMenuItemColorLump.Click += new System.EventHandler(this.OnToolStripButtonColorLumpClick);
            // 
            // ToolStripMenuItemFormate
            // 
            resources.ApplyResources(this.ToolStripMenuItemFormate, "ToolStripMenuItemFormate");
            this.ToolStripMenuItemFormate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAlignLeft,
            this.ToolStripMenuItemAlignRight,
            this.ToolStripMenuItemAlignTop,
            this.ToolStripMenuItemAlignBottom,
            this.toolStripSeparator8,
            this.ToolStripMenuItemHEqual,
            this.ToolStripMenuItemVEqual,
            this.toolStripSeparator9,
            this.ToolStripMenuItemSameWidth,
            this.ToolStripMenuItemSameHeight,
            this.ToolStripMenuItemSameSize});
            this.ToolStripMenuItemFormate.Name = "ToolStripMenuItemFormate";
            // 
            // ToolStripMenuItemAlignLeft
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignLeft, "ToolStripMenuItemAlignLeft");
            this.ToolStripMenuItemAlignLeft.Name = "ToolStripMenuItemAlignLeft";
            this.ToolStripMenuItemAlignLeft.Click += new System.EventHandler(this.ToolStripMenuItemAlignLeft_Click);
            // 
            // ToolStripMenuItemAlignRight
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignRight, "ToolStripMenuItemAlignRight");
            this.ToolStripMenuItemAlignRight.Name = "ToolStripMenuItemAlignRight";
            this.ToolStripMenuItemAlignRight.Click += new System.EventHandler(this.ToolStripMenuItemAlignRight_Click);
            // 
            // ToolStripMenuItemAlignTop
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignTop, "ToolStripMenuItemAlignTop");
            this.ToolStripMenuItemAlignTop.Name = "ToolStripMenuItemAlignTop";
            this.ToolStripMenuItemAlignTop.Click += new System.EventHandler(this.ToolStripMenuItemAlignTop_Click);
            // 
            // ToolStripMenuItemAlignBottom
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignBottom, "ToolStripMenuItemAlignBottom");
            this.ToolStripMenuItemAlignBottom.Name = "ToolStripMenuItemAlignBottom";
            this.ToolStripMenuItemAlignBottom.Click += new System.EventHandler(this.ToolStripMenuItemAlignBottom_Click);
            // 
            // toolStripSeparator8
            // 
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // ToolStripMenuItemHEqual
            // 
            resources.ApplyResources(this.ToolStripMenuItemHEqual, "ToolStripMenuItemHEqual");
            this.ToolStripMenuItemHEqual.Name = "ToolStripMenuItemHEqual";
            this.ToolStripMenuItemHEqual.Click += new System.EventHandler(this.ToolStripMenuItemHEqual_Click);
            // 
            // ToolStripMenuItemVEqual
            // 
            resources.ApplyResources(this.ToolStripMenuItemVEqual, "ToolStripMenuItemVEqual");
            this.ToolStripMenuItemVEqual.Name = "ToolStripMenuItemVEqual";
            this.ToolStripMenuItemVEqual.Click += new System.EventHandler(this.ToolStripMenuItemVEqual_Click);
            // 
            // toolStripSeparator9
            // 
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // ToolStripMenuItemSameWidth
            // 
            resources.ApplyResources(this.ToolStripMenuItemSameWidth, "ToolStripMenuItemSameWidth");
            this.ToolStripMenuItemSameWidth.Name = "ToolStripMenuItemSameWidth";
            this.ToolStripMenuItemSameWidth.Click += new System.EventHandler(this.ToolStripMenuItemSameWidth_Click);
            // 
            // ToolStripMenuItemSameHeight
            // 
            resources.ApplyResources(this.ToolStripMenuItemSameHeight, "ToolStripMenuItemSameHeight");
            this.ToolStripMenuItemSameHeight.Name = "ToolStripMenuItemSameHeight";
            this.ToolStripMenuItemSameHeight.Click += new System.EventHandler(this.ToolStripMenuItemSameHeight_Click);
            // 
            // ToolStripMenuItemSameSize
            // 
            resources.ApplyResources(this.ToolStripMenuItemSameSize, "ToolStripMenuItemSameSize");
            this.ToolStripMenuItemSameSize.Name = "ToolStripMenuItemSameSize";
            this.ToolStripMenuItemSameSize.Click += new System.EventHandler(this.ToolStripMenuItemSameSize_Click);
            // 
            // ToolStripMenuItemSet
            // 
            resources.ApplyResources(this.ToolStripMenuItemSet, "ToolStripMenuItemSet");
            this.ToolStripMenuItemSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemDefaultValue,
            this.ToolStripMenuItemShowWelcome});
            this.ToolStripMenuItemSet.Name = "ToolStripMenuItemSet";
            // 
            // ToolStripMenuItemDefaultValue
            // 
            resources.ApplyResources(this.ToolStripMenuItemDefaultValue, "ToolStripMenuItemDefaultValue");
            this.ToolStripMenuItemDefaultValue.Name = "ToolStripMenuItemDefaultValue";
            this.ToolStripMenuItemDefaultValue.Click += new System.EventHandler(this.ToolStripMenuItemDefaultValue_Click);
            // 
            // ToolStripMenuItemShowWelcome
            // 
            resources.ApplyResources(this.ToolStripMenuItemShowWelcome, "ToolStripMenuItemShowWelcome");
            this.ToolStripMenuItemShowWelcome.Name = "ToolStripMenuItemShowWelcome";
            this.ToolStripMenuItemShowWelcome.Click += new System.EventHandler(this.ToolStripMenuItemShowWelcome_Click);
            // 
            // ToolStripMenuItemHelp
            // 
            resources.ApplyResources(this.ToolStripMenuItemHelp, "ToolStripMenuItemHelp");
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemContent,
            this.ToolStripMenuItemAbout});
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            // 
            // toolStripMenuItemContent
            // 
            resources.ApplyResources(this.toolStripMenuItemContent, "toolStripMenuItemContent");
            this.toolStripMenuItemContent.Name = "toolStripMenuItemContent";
            this.toolStripMenuItemContent.Click += new System.EventHandler(this.toolStripMenuItemContent_Click);
            // 
            // ToolStripMenuItemAbout
            // 
            resources.ApplyResources(this.ToolStripMenuItemAbout, "ToolStripMenuItemAbout");
            this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
            this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelConfigType});
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabelConfigType
            // 
            resources.ApplyResources(this.toolStripStatusLabelConfigType, "toolStripStatusLabelConfigType");
            this.toolStripStatusLabelConfigType.Name = "toolStripStatusLabelConfigType";
            // 
            // toolStripStandardTools
            // 
            resources.ApplyResources(this.toolStripStandardTools, "toolStripStandardTools");
            this.toolStripStandardTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnNew,
            this.toolStripBtnOpen,
            this.toolStripBtnSave,
            this.toolStripButtonImport,
            this.toolStripButtonExport,
            this.toolStripSeparator12,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripButtonDelete,
            this.toolStripSeparator20,
            this.toolStripBtnPrint,
            this.toolStripBtnPreview,
            this.toolStripSeparator13,
            this.toolStripComboBoxZoom,
            this.toolStripSeparator14});
            this.toolStripStandardTools.Name = "toolStripStandardTools";
            this.toolStripStandardTools.Stretch = true;
            // 
            // toolStripBtnNew
            // 
            resources.ApplyResources(this.toolStripBtnNew, "toolStripBtnNew");
            this.toolStripBtnNew.Name = "toolStripBtnNew";
            this.toolStripBtnNew.Click += new System.EventHandler(this.toolStripBtnNew_Click);
            // 
            // toolStripBtnOpen
            // 
            resources.ApplyResources(this.toolStripBtnOpen, "toolStripBtnOpen");
            this.toolStripBtnOpen.Name = "toolStripBtnOpen";
            this.toolStripBtnOpen.Click += new System.EventHandler(this.toolStripBtnOpen_Click);
            // 
            // toolStripBtnSave
            // 
            resources.ApplyResources(this.toolStripBtnSave, "toolStripBtnSave");
            this.toolStripBtnSave.Name = "toolStripBtnSave";
            this.toolStripBtnSave.Click += new System.EventHandler(this.toolStripBtnSave_Click);
            // 
            // toolStripButtonImport
            // 
            resources.ApplyResources(this.toolStripButtonImport, "toolStripButtonImport");
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripMenuItemImportTemplate_Click);
            // 
            // toolStripButtonExport
            // 
            resources.ApplyResources(this.toolStripButtonExport, "toolStripButtonExport");
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripMenuItemExportTemplate_Click);
            // 
            // toolStripSeparator12
            // 
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // toolStripButtonUndo
            // 
            resources.ApplyResources(this.toolStripButtonUndo, "toolStripButtonUndo");
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            resources.ApplyResources(this.toolStripButtonRedo, "toolStripButtonRedo");
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.toolStripButtonRedo_Click);
            // 
            // toolStripButtonDelete
            // 
            resources.ApplyResources(this.toolStripButtonDelete, "toolStripButtonDelete");
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.ToolStripMenuItemDel_Click);
            // 
            // toolStripSeparator20
            // 
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // toolStripBtnPrint
            // 
            resources.ApplyResources(this.toolStripBtnPrint, "toolStripBtnPrint");
            this.toolStripBtnPrint.Name = "toolStripBtnPrint";
            this.toolStripBtnPrint.Click += new System.EventHandler(this.toolStripBtnPrint_Click);
            // 
            // toolStripBtnPreview
            // 
            resources.ApplyResources(this.toolStripBtnPreview, "toolStripBtnPreview");
            this.toolStripBtnPreview.Name = "toolStripBtnPreview";
            this.toolStripBtnPreview.Click += new System.EventHandler(this.toolStripBtnPreview_Click);
            // 
            // toolStripSeparator13
            // 
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // toolStripComboBoxZoom
            // 
            resources.ApplyResources(this.toolStripComboBoxZoom, "toolStripComboBoxZoom");
            this.toolStripComboBoxZoom.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxZoom.Items"),
            resources.GetString("toolStripComboBoxZoom.Items1"),
            resources.GetString("toolStripComboBoxZoom.Items2"),
            resources.GetString("toolStripComboBoxZoom.Items3"),
            resources.GetString("toolStripComboBoxZoom.Items4"),
            resources.GetString("toolStripComboBoxZoom.Items5"),
            resources.GetString("toolStripComboBoxZoom.Items6"),
            resources.GetString("toolStripComboBoxZoom.Items7")});
            this.toolStripComboBoxZoom.Name = "toolStripComboBoxZoom";
            this.toolStripComboBoxZoom.Tag = "";
            this.toolStripComboBoxZoom.TextChanged += new System.EventHandler(this.toolStripComboBoxZoom_TextChanged);
            // 
            // toolStripSeparator14
            // 
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // toolStripDrawTools
            // 
            resources.ApplyResources(this.toolStripDrawTools, "toolStripDrawTools");
            this.toolStripDrawTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnSelect,
            this.toolStripBtnLine,
            this.toolStripBtnTitleRect,
            this.toolStripBtnLabelRect,
            this.toolStripBtnEditRect,
            this.toolStripBtnPic,
            this.toolStripBtnTable,
            this.toolStripButtonParamTable,
            this.toolStripButtonParamTableEx,
            this.toolStripButtonChromaTable,
            this.toolStripBtnLogo,
            this.toolStripBtnInsertBarcode,
            this.toolStripButtonColorLump,
            this.toolStripSeparator15,
            this.toolStripBtnLeft,
            this.toolStripBtnRight,
            this.toolStripBtnTop,
            this.toolStripBtnBottom,
            this.toolStripSeparator16,
            this.toolStripBtnEqualHDis,
            this.toolStripBtnEqualVDis,
            this.toolStripSeparator18,
            this.toolStripBtnSameWidth,
            this.toolStripBtnSameHeight,
            this.toolStripBtnSameSize});
            this.toolStripDrawTools.Name = "toolStripDrawTools";
            // 
            // toolStripBtnSelect
            // 
            resources.ApplyResources(this.toolStripBtnSelect, "toolStripBtnSelect");
            this.toolStripBtnSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSelect.Name = "toolStripBtnSelect";
            this.toolStripBtnSelect.Click += new System.EventHandler(this.toolStripBtnSelect_Click);
            // 
            // toolStripBtnLine
            // 
            resources.ApplyResources(this.toolStripBtnLine, "toolStripBtnLine");
            this.toolStripBtnLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLine.Name = "toolStripBtnLine";
            this.toolStripBtnLine.Click += new System.EventHandler(this.toolStripBtnLine_Click);
            // 
            // toolStripBtnTitleRect
            // 
            resources.ApplyResources(this.toolStripBtnTitleRect, "toolStripBtnTitleRect");
            this.toolStripBtnTitleRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTitleRect.Name = "toolStripBtnTitleRect";
            this.toolStripBtnTitleRect.Click += new System.EventHandler(this.toolStripBtnTitleRect_Click);
            // 
            // toolStripBtnLabelRect
            // 
            resources.ApplyResources(this.toolStripBtnLabelRect, "toolStripBtnLabelRect");
            this.toolStripBtnLabelRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLabelRect.Name = "toolStripBtnLabelRect";
            this.toolStripBtnLabelRect.Click += new System.EventHandler(this.toolStripBtnLabelRect_Click);
            // 
            // toolStripBtnEditRect
            // 
            resources.ApplyResources(this.toolStripBtnEditRect, "toolStripBtnEditRect");
            this.toolStripBtnEditRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEditRect.Name = "toolStripBtnEditRect";
            this.toolStripBtnEditRect.Click += new System.EventHandler(this.toolStripBtnEditRect_Click);
            // 
            // toolStripBtnPic
            // 
            resources.ApplyResources(this.toolStripBtnPic, "toolStripBtnPic");
            this.toolStripBtnPic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnPic.Name = "toolStripBtnPic";
            this.toolStripBtnPic.Click += new System.EventHandler(this.toolStripBtnPic_Click);
            // 
            // toolStripBtnTable
            // 
            resources.ApplyResources(this.toolStripBtnTable, "toolStripBtnTable");
            this.toolStripBtnTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTable.Name = "toolStripBtnTable";
            this.toolStripBtnTable.Click += new System.EventHandler(this.toolStripBtnTable_Click);
            // 
            // toolStripButtonParamTable
            // 
            resources.ApplyResources(this.toolStripButtonParamTable, "toolStripButtonParamTable");
            this.toolStripButtonParamTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonParamTable.Name = "toolStripButtonParamTable";
            this.toolStripButtonParamTable.Click += new System.EventHandler(this.OnToolStripButtonParamTableClick);
            // 
            // toolStripButtonParamTableEx
            // 
            resources.ApplyResources(this.toolStripButtonParamTableEx, "toolStripButtonParamTableEx");
            this.toolStripButtonParamTableEx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonParamTableEx.Image = global::CustomPrintTemplate.Properties.Resources.ToolStripMenuItemParamTable_Image;
            this.toolStripButtonParamTableEx.Name = "toolStripButtonParamTableEx";
            this.toolStripButtonParamTableEx.Click += new System.EventHandler(this.OnToolStripButtonParamTableExClick);
            // 
            // toolStripButtonChromaTable
            // 
            resources.ApplyResources(this.toolStripButtonChromaTable, "toolStripButtonChromaTable");
            this.toolStripButtonChromaTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonChromaTable.Name = "toolStripButtonChromaTable";
            this.toolStripButtonChromaTable.Click += new System.EventHandler(this.OnToolStripButtonChromaTableClick);
            // 
            // toolStripBtnLogo
            // 
            resources.ApplyResources(this.toolStripBtnLogo, "toolStripBtnLogo");
            this.toolStripBtnLogo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLogo.Name = "toolStripBtnLogo";
            this.toolStripBtnLogo.Click += new System.EventHandler(this.OnToolStripMenuItemLogoClick);
            // 
            // toolStripBtnInsertBarcode
            // 
            resources.ApplyResources(this.toolStripBtnInsertBarcode, "toolStripBtnInsertBarcode");
            this.toolStripBtnInsertBarcode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnInsertBarcode.Name = "toolStripBtnInsertBarcode";
            this.toolStripBtnInsertBarcode.Click += new System.EventHandler(this.OnToolStripInsertBarcodeClick);
            // 
            // toolStripButtonColorLump
            // 
            resources.ApplyResources(this.toolStripButtonColorLump, "toolStripButtonColorLump");
            this.toolStripButtonColorLump.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonColorLump.Image = global::CustomPrintTemplate.Properties.Resources.ColorLump;
            this.toolStripButtonColorLump.Name = "toolStripButtonColorLump";
            this.toolStripButtonColorLump.Click += new System.EventHandler(this.OnToolStripButtonColorLumpClick);
            // 
            // toolStripSeparator15
            // 
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // toolStripBtnLeft
            // 
            resources.ApplyResources(this.toolStripBtnLeft, "toolStripBtnLeft");
            this.toolStripBtnLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLeft.Name = "toolStripBtnLeft";
            this.toolStripBtnLeft.Click += new System.EventHandler(this.toolStripBtnLeft_Click);
            // 
            // toolStripBtnRight
            // 
            resources.ApplyResources(this.toolStripBtnRight, "toolStripBtnRight");
            this.toolStripBtnRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnRight.Name = "toolStripBtnRight";
            this.toolStripBtnRight.Click += new System.EventHandler(this.toolStripBtnRight_Click);
            // 
            // toolStripBtnTop
            // 
            resources.ApplyResources(this.toolStripBtnTop, "toolStripBtnTop");
            this.toolStripBtnTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTop.Name = "toolStripBtnTop";
            this.toolStripBtnTop.Click += new System.EventHandler(this.toolStripBtnTop_Click);
            // 
            // toolStripBtnBottom
            // 
            resources.ApplyResources(this.toolStripBtnBottom, "toolStripBtnBottom");
            this.toolStripBtnBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnBottom.Name = "toolStripBtnBottom";
            this.toolStripBtnBottom.Click += new System.EventHandler(this.toolStripBtnBottom_Click);
            // 
            // toolStripSeparator16
            // 
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // toolStripBtnEqualHDis
            // 
            resources.ApplyResources(this.toolStripBtnEqualHDis, "toolStripBtnEqualHDis");
            this.toolStripBtnEqualHDis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEqualHDis.Name = "toolStripBtnEqualHDis";
            this.toolStripBtnEqualHDis.Click += new System.EventHandler(this.toolStripBtnEqualHDis_Click);
            // 
            // toolStripBtnEqualVDis
            // 
            resources.ApplyResources(this.toolStripBtnEqualVDis, "toolStripBtnEqualVDis");
            this.toolStripBtnEqualVDis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEqualVDis.Name = "toolStripBtnEqualVDis";
            this.toolStripBtnEqualVDis.Click += new System.EventHandler(this.toolStripBtnEqualVDis_Click);
            // 
            // toolStripSeparator18
            // 
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // toolStripBtnSameWidth
            // 
            resources.ApplyResources(this.toolStripBtnSameWidth, "toolStripBtnSameWidth");
            this.toolStripBtnSameWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSameWidth.Name = "toolStripBtnSameWidth";
            this.toolStripBtnSameWidth.Click += new System.EventHandler(this.toolStripBtnSameWidth_Click);
            // 
            // toolStripBtnSameHeight
            // 
            resources.ApplyResources(this.toolStripBtnSameHeight, "toolStripBtnSameHeight");
            this.toolStripBtnSameHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSameHeight.Name = "toolStripBtnSameHeight";
            this.toolStripBtnSameHeight.Click += new System.EventHandler(this.toolStripBtnSameHeight_Click);
            // 
            // toolStripBtnSameSize
            // 
            resources.ApplyResources(this.toolStripBtnSameSize, "toolStripBtnSameSize");
            this.toolStripBtnSameSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSameSize.Name = "toolStripBtnSameSize";
            this.toolStripBtnSameSize.Click += new System.EventHandler(this.toolStripBtnSameSize_Click);
            // 
            // pnlPropertyPaper
            // 
            resources.ApplyResources(this.pnlPropertyPaper, "pnlPropertyPaper");
            this.pnlPropertyPaper.Controls.Add(this.tabControl1);
            this.pnlPropertyPaper.Controls.Add(this.btnCloseProperty);
            this.pnlPropertyPaper.Controls.Add(this.label);
            this.pnlPropertyPaper.Name = "pnlPropertyPaper";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.propertyGrid);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.treeViewTemplate);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // treeViewTemplate
            // 
            resources.ApplyResources(this.treeViewTemplate, "treeViewTemplate");
            this.treeViewTemplate.Name = "treeViewTemplate";
            this.treeViewTemplate.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTemplate_AfterSelect);
            this.treeViewTemplate.DoubleClick += new System.EventHandler(this.treeViewTemplate_DoubleClick);
            // 
            // btnCloseProperty
            // 
            resources.ApplyResources(this.btnCloseProperty, "btnCloseProperty");
            this.btnCloseProperty.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCloseProperty.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCloseProperty.Name = "btnCloseProperty";
            this.btnCloseProperty.UseVisualStyleBackColor = false;
            this.btnCloseProperty.Click += new System.EventHandler(this.btnCloseProperty_Click);
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label.Name = "label";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // toolStripStatusLabelConfig
            // 
            resources.ApplyResources(this.toolStripStatusLabelConfig, "toolStripStatusLabelConfig");
            this.toolStripStatusLabelConfig.Name = "toolStripStatusLabelConfig";
            // 
            // toolStripStatusLabelCongig
            // 
            resources.ApplyResources(this.toolStripStatusLabelCongig, "toolStripStatusLabelCongig");
            this.toolStripStatusLabelCongig.Name = "toolStripStatusLabelCongig";
            // 
            // panelWizard
            // 
            resources.ApplyResources(this.panelWizard, "panelWizard");
            this.panelWizard.Controls.Add(this.linkLblFromTpl);
            this.panelWizard.Controls.Add(this.linkLblWizard);
            this.panelWizard.Controls.Add(this.linkLblBlank);
            this.panelWizard.Controls.Add(this.btnCloseWizard);
            this.panelWizard.Controls.Add(this.lblWizard);
            this.panelWizard.Name = "panelWizard";
            // 
            // linkLblFromTpl
            // 
            resources.ApplyResources(this.linkLblFromTpl, "linkLblFromTpl");
            this.linkLblFromTpl.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLblFromTpl.Name = "linkLblFromTpl";
            this.linkLblFromTpl.TabStop = true;
            this.linkLblFromTpl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblFromTpl_LinkClicked);
            // 
            // linkLblWizard
            // 
            resources.ApplyResources(this.linkLblWizard, "linkLblWizard");
            this.linkLblWizard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLblWizard.Name = "linkLblWizard";
            this.linkLblWizard.TabStop = true;
            this.linkLblWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblWizard_LinkClicked);
            // 
            // linkLblBlank
            // 
            resources.ApplyResources(this.linkLblBlank, "linkLblBlank");
            this.linkLblBlank.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLblBlank.Name = "linkLblBlank";
            this.linkLblBlank.TabStop = true;
            this.linkLblBlank.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblBlank_LinkClicked);
            // 
            // btnCloseWizard
            // 
            resources.ApplyResources(this.btnCloseWizard, "btnCloseWizard");
            this.btnCloseWizard.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCloseWizard.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCloseWizard.Name = "btnCloseWizard";
            this.btnCloseWizard.UseVisualStyleBackColor = false;
            this.btnCloseWizard.Click += new System.EventHandler(this.btnCloseWizard_Click);
            // 
            // lblWizard
            // 
            resources.ApplyResources(this.lblWizard, "lblWizard");
            this.lblWizard.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblWizard.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblWizard.Name = "lblWizard";
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelWizard);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlPropertyPaper);
            this.Controls.Add(this.toolStripDrawTools);
            this.Controls.Add(this.toolStripStandardTools);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = global::CustomPrintTemplate.Properties.Resources.TitleIcon;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripStandardTools.ResumeLayout(false);
            this.toolStripStandardTools.PerformLayout();
            this.toolStripDrawTools.ResumeLayout(false);
            this.toolStripDrawTools.PerformLayout();
            this.pnlPropertyPaper.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panelWizard.ResumeLayout(false);
            this.panelWizard.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Disabled along with all its items for users who cannot edit, and sent to the back when a
        /// bar docks.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTemplateGuide;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNewTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveAll;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPrintTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPreviewTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemUndo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopy;
        /// <summary>
        /// Wired to ToolStripMenuItemPaste_Click, the handler that holds the one-table check.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPaste1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDel;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemView;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemStdTools;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDrawTools;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTemplateProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem75Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem100Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem125Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem150Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem175Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem200Percent;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemInster;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLine;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTitle;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLabel;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditText;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPicture;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTable;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFormate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignLeft;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignRight;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignTop;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignBottom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHEqual;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemVEqual;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSameWidth;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSameHeight;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSameSize;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSet;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
        /// <summary>
        /// Holds only the configuration label, and is sent to the back on docking like the menu.
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip;
        /// <summary>
        /// Disabled together with the menu for read-only users.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripStandardTools;
        private System.Windows.Forms.ToolStrip toolStripDrawTools;
        /// <summary>
        /// Hosts the property and library tabs. btnCloseProperty hides it through the dock
        /// extender.
        /// </summary>
        private System.Windows.Forms.Panel pnlPropertyPaper;
        /// <summary>
        /// Tab 0 holds the property grid and tab 1 holds the library tree.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnCloseProperty;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStripButton toolStripBtnNew;
        private System.Windows.Forms.ToolStripButton toolStripBtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton toolStripBtnPrint;
        private System.Windows.Forms.ToolStripButton toolStripBtnPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        /// <summary>
        /// Its eight preset entries come from resources, and its TextChanged event drives the zoom.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton toolStripBtnSelect;
        private System.Windows.Forms.ToolStripButton toolStripBtnLine;
        private System.Windows.Forms.ToolStripButton toolStripBtnTitleRect;
        private System.Windows.Forms.ToolStripButton toolStripBtnLabelRect;
        private System.Windows.Forms.ToolStripButton toolStripBtnEditRect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton toolStripBtnLeft;
        private System.Windows.Forms.ToolStripButton toolStripBtnRight;
        private System.Windows.Forms.ToolStripButton toolStripBtnTop;
        private System.Windows.Forms.ToolStripButton toolStripBtnBottom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton toolStripBtnEqualHDis;
        private System.Windows.Forms.ToolStripButton toolStripBtnEqualVDis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripButton toolStripBtnSameWidth;
        private System.Windows.Forms.ToolStripButton toolStripBtnSameHeight;
        private System.Windows.Forms.ToolStripButton toolStripBtnSameSize;
        private System.Windows.Forms.ToolStripButton toolStripBtnPic;
        private System.Windows.Forms.ToolStripButton toolStripBtnTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpen;
        /// <summary>
        /// Receives wrapped or raw objects from RefreshPropertyGrid. Its value-changed and
        /// selection-changed events feed back into the editor.
        /// </summary>
        private System.Windows.Forms.PropertyGrid propertyGrid;
        /// <summary>
        /// Has two levels: type nodes, and template leaves whose Tag is a docName.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImportTemplate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExportTemplate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        /// <summary>
        /// The only item placed on statusStrip, written by StatusShow.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConfigType;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConfig;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCongig;
        private System.Windows.Forms.ToolStripButton toolStripBtnOpen;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDefaultValue;
        /// <summary>
        /// The parent item handed to MruManager for the recent-file entries.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMru;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        /// <summary>
        /// The start panel with the blank, wizard and from-template links.
        /// </summary>
        private System.Windows.Forms.Panel panelWizard;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Button btnCloseWizard;
        private System.Windows.Forms.Label lblWizard;
        private System.Windows.Forms.LinkLabel linkLblFromTpl;
        private System.Windows.Forms.LinkLabel linkLblWizard;
        private System.Windows.Forms.LinkLabel linkLblBlank;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemShowWelcome;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemContent;
        private System.Windows.Forms.ToolStripButton toolStripBtnLogo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHospitalLogo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemParamTable;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemChromaTable;
        private System.Windows.Forms.ToolStripButton toolStripButtonParamTable;
        private System.Windows.Forms.ToolStripButton toolStripButtonChromaTable;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRestoreFactory;
        /// <summary>
        /// Wired to ToolStripMenuItemDel_Click, the Edit menu's delete, not to the template delete
        /// handler.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        /// <summary>
        /// Wired to OnToolStripInsertBarcodeClick, which refreshes the grid with the new barcode.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripBtnInsertBarcode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBarcode;
        /// <summary>
        /// Shares its image resource with toolStripButtonParamTableEx.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemParamTableEx;
        private System.Windows.Forms.ToolStripButton toolStripButtonParamTableEx;
        private System.Windows.Forms.ToolStripButton toolStripButtonColorLump;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemColorLump;
    }
}
