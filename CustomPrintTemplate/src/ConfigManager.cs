/*
 * Keeps one configuration choice, a ConfigType, in ConfigFile\ConfigType.xml under the startup
 * folder. Initialize must run first: it hooks the owner form's FormClosing and loads the file,
 * creating it with PrintPlatform when it is absent. Reads of ConfigType take the value from the
 * loaded document's Type element. When the owner closes, the current value is written back as a
 * single Type element. Errors while creating or saving the file are logged, not thrown.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// The file path is fixed at construction from the startup folder; CreateFile and Save do not
    /// create the ConfigFile folder, so writes fail and are logged when it is missing.
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// 配置文件
        /// </summary>
        string file = Application.StartupPath + "\\ConfigFile\\ConfigType.xml";
        /// <summary>
        /// 原来专用打印默认配置
        /// </summary>
        private const string Tpl3107 = "Tpl3107";
        /// <summary>
        /// These names equal the enum members' ToString output, so Tpl3008 written by Save reads
        /// back as ConfigType.Tpl3008.
        /// </summary>
        private const string Tpl3008 = "Tpl3008";
        Form owner;
        /// <summary>
        /// 配置类型
        /// </summary>
        ConfigType ct;
        /// <summary>
        /// XmlDocument
        /// </summary>
        XmlDocument xmlDoc;

        /// <summary>
        /// 输出结果
        /// </summary>
        public ConfigType ConfigType
        {
            get
            {
                // While the loaded document has a Type element, each read returns its value and
                // overwrites ct. The setter updates that element too, so a set value shows at once.
                if (xmlDoc != null)
                {
                    XmlElement root = xmlDoc.DocumentElement;
                    XmlNode node = root.SelectSingleNode("Type");
                    XmlElement ele = node as XmlElement;
                    if (ele != null)
                    {
                        ct = StrToConfigType(ele.GetAttribute("value"));
                    }
                }
                return this.ct;
            }
            set
            {
                // The field is set even when no document is loaded, so before Initialize the
                // getter simply returns this value.
                this.ct = value;
                if (xmlDoc != null && xmlDoc.DocumentElement != null)
                {
                    XmlElement ele = xmlDoc.DocumentElement.SelectSingleNode("Type") as XmlElement;
                    if (ele != null)
                    {
                        ele.SetAttribute("value", value.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 字符串转ConfigType
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private ConfigType StrToConfigType(string str)
        {
            // Matching is case-sensitive; unknown or empty text, for example "tpl5500", falls back
            // to PrintPlatform.
            switch (str)
            {
                case "PrintPlatform":
                    return ConfigType.PrintPlatform;
                case ConfigManager.Tpl3107:
                    return ConfigType.Tpl3107;
                case ConfigManager.Tpl3008:
                    return ConfigType.Tpl3008;
                case "Tpl5500":
                    return ConfigType.Tpl5500;
                default:
                    return ConfigType.PrintPlatform;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="f"></param>
        public void Initialize(Form f)
        {
            owner = f;
            // Hooked before the file is read; the closing handler later saves whatever ct holds at
            // that moment.
            owner.FormClosing += new FormClosingEventHandler(owner_FormClosing);
            Load();
        }

        /// <summary>
        /// 加载默认值
        /// </summary>
        private void Load()
        {
            xmlDoc = new XmlDocument();
            // An existing but malformed file makes XmlDocument.Load throw; nothing here catches
            // it, so it reaches the caller of Initialize.
            if (File.Exists(file))
            {
                xmlDoc.Load(file);
            }
            else
            {
                CreateFile();
            }
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        private void CreateFile()
        {
            try
            {
                // Builds a ConfigType root holding one Type element whose value attribute is
                // PrintPlatform; if saving fails, the exception is logged and this in-memory
                // document stays in use.
                xmlDoc = new XmlDocument();
                XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDoc.AppendChild(dec);
                XmlElement root = xmlDoc.CreateElement("ConfigType");
                xmlDoc.AppendChild(root);
                XmlElement ele = xmlDoc.CreateElement("Type");
                ele.SetAttribute("value", ConfigType.PrintPlatform.ToString());
                root.AppendChild(ele);
                xmlDoc.Save(file);
            }
            catch (Exception ee)
            {
                ExceptionLog.WriteToLogFile(ee);
            }
        }
        /// <summary>
        /// 程序退出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void owner_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Saves the ct field, which holds the last value read through or assigned to
                // ConfigType; exceptions are logged, so a failed save does not stop the form from
                // closing.
                this.Save(this.ct);
            }
            catch (Exception ee)
            {
                ExceptionLog.WriteToLogFile(ee);
            }
        }
        /// <summary>
        /// 保存或创建文件
        /// </summary>
        private void Save(ConfigType ct)
        {
            // Nothing is written before Initialize has loaded or built a document.
            if (xmlDoc == null)
            {
                return;
            }
            // Writes a single Type element holding ct's enum name, the same form StrToConfigType
            // reads back.
            XmlElement root = xmlDoc.DocumentElement;
            try
            {
                foreach (XmlNode node in root.ChildNodes)
                {
                    root.RemoveChild(node);
                }

                XmlElement ele = xmlDoc.CreateElement("Type");
                ele.SetAttribute("value", ct.ToString());
                root.AppendChild(ele);

                xmlDoc.Save(file);
            }
            catch (Exception ee)
            {
                ExceptionLog.WriteToLogFile(ee);
            }

        }
    }
}
