namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// 简化控件的国际化实现 
    /// </summary>
    public sealed class ResManager
    {

        #region 公共定义

        public const string EnglishCode = @"en-US";
        public const string ChineseCode = @"zh-CN";

        /// <summary>
        /// Raised after each control or column text is set, with a null sender. The args carry the
        /// target and its resource id, so subscribers can record the binding.
        /// </summary>
        public static event EventHandler<ConvertEventArgs> CtrlIdBindingNotify = null;

        #endregion

        /// <summary>
        /// This is null until BasedResourceManager is called. Until then every lookup falls back to
        /// an empty string or the id.
        /// </summary>
        private static ResourceManager rm;

        /// <summary>
        /// All three cultures start as zh-CN until CurCultureInfo is set.
        /// </summary>
        private static CultureInfo curCultureInfo = new CultureInfo(ChineseCode);
        private static CultureInfo curUICultureInfo = new CultureInfo(ChineseCode);
        private static CultureInfo curToolsCultureInfo = new CultureInfo(ChineseCode);

        private ResManager() { }

        #region property
        /// <summary>
        /// Gets the UI culture info of the current ResManager
        /// 获取多语言资源管理器的 UI 所用语言信息
        /// </summary>
        public static CultureInfo UICultureInfo
        {
            get { return ResManager.curUICultureInfo; }
        }
        /// <summary>
        /// Gets or sets CultureInfo type of current type
        /// 获取或设置当前地区信息
        /// </summary>
        public static CultureInfo CurCultureInfo
        {
            get { return curCultureInfo; }
            set
            {
                // A null value is ignored and leaves all three cultures unchanged.
                if (value != null)
                {
                    ResManager.curCultureInfo = value;
                    // The UI culture follows the selected culture, except for the names listed,
                    // which map to another UI culture. Example: de-DE selects pl-PL for the UI,
                    // while CurCultureInfo stays de-DE.
                    switch (ResManager.curCultureInfo.Name)
                    {
                        case "fr-FR":
                        case "tr-TR":
                        case "pt-PT":
                            ResManager.curUICultureInfo = new CultureInfo("ru-RU");
                            break;
                        case "es-ES":
                        case "it-IT":
                        case "cs-CZ":
                        case "de-DE":
                            ResManager.curUICultureInfo = new CultureInfo("pl-PL");
                            break;
                        default:
                            ResManager.curUICultureInfo = ResManager.curCultureInfo;
                            break;
                    }

                    // Tools text is zh-CN only when the selected culture is exactly zh-CN. Every
                    // other culture, zh-TW included, uses en-US.
                    string usedCode = (ResManager.ChineseCode == ResManager.curCultureInfo.Name) ? ResManager.ChineseCode : ResManager.EnglishCode;
                    ResManager.curToolsCultureInfo = new CultureInfo(usedCode);
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the current resource manager
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                return ResManager.rm;
            }
        }

        /// <summary>
        /// Initialize the file-based static resource manager for the specified resource file name
        /// in the specified resource directory.
        /// </summary>
        /// <param name="baseName"></param>
        /// <param name="resourceDir"></param>
        /// <param name="usingResourceSet"></param>
        public static void BasedResourceManager(string baseName, string resourceDir, Type usingResourceSet)
        {
            // This replaces any earlier manager, and resource files are read from resourceDir.
            ResManager.rm = ResourceManager.CreateFileBasedResourceManager(baseName, resourceDir, usingResourceSet);
        }

        /// <summary>
        /// Gets the text from ID of resource of current control
        /// </summary>
        public static string GetString(string id)
        {
            string text = null;
            if (rm != null)
            {
                // The lookup uses CurCultureInfo, not UICultureInfo.
                text = rm.GetString(id, ResManager.CurCultureInfo);
            }
            // A missing entry or no manager gives an empty string, never null.
            if (text == null)
            {
                text = string.Empty;
            }
            return text;

        }

        /// <summary>
        /// Gets the text from ID of resource, otherwise retain the original text
        /// </summary>
        public static string GetStrOrId(string id)
        {
            string text = null;
            if (rm != null)
            {
                text = rm.GetString(id, ResManager.CurCultureInfo);
            }

            // Unlike GetString, a missing entry returns the id itself, and a null id becomes
            // empty.
            if (null == text)
            {
                return (null == id) ? string.Empty : id;
            }

            return text;
        }


        /// <summary>
        /// Using tools language to get text from ID of resource
        /// Does not binding control id resource info.
        /// </summary>
        public static string GetToolsString(string id)
        {
            string text = null;
            if (rm != null)
            {
                // This uses the tools culture, so only zh-CN or en-US text comes back, and no
                // binding event is raised.
                text = rm.GetString(id, ResManager.curToolsCultureInfo);
            }

            if (null == text)
            {
                return (null == id) ? string.Empty : id;
            }

            return text;
        }
        #region GetString for Controls with ResourceManager

        /// <summary>
        /// Get Control string by calling GetString, and notify any subscriber.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="id"></param>
        public static void GetString(Control ctrl, string id)
        {
            if (null == ctrl)
            {
                throw new ArgumentNullException("ctrl");
            }

            // A null id is stored as empty because CtrlIdInfo rejects null ids.
            string tagid = (null == id) ? string.Empty : id;
            string text = GetString(tagid);
            ctrl.Text = text;

            #region Raise event
            // The delegate is copied before the null check, so a subscriber removed on another
            // thread cannot leave it null between check and call.
            EventHandler<ConvertEventArgs> handlers = ResManager.CtrlIdBindingNotify;
            if (null != handlers)
            {
                handlers(null, new ConvertEventArgs(
                    new CtrlIdInfo(ctrl, tagid, null), typeof(CtrlIdInfo)));
            }
            #endregion
        }

        /// <summary>
        /// Get Control string by calling GetStrOrId, and notify any subscriber.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="id"></param>
        public static void GetStrOrId(Control ctrl, string id)
        {
            if (null == ctrl)
            {
                throw new ArgumentNullException("ctrl");
            }
            string tagid = (null == id) ? string.Empty : id;
            string text = GetStrOrId(tagid);
            ctrl.Text = text;

            #region Raise event
            EventHandler<ConvertEventArgs> handlers = ResManager.CtrlIdBindingNotify;
            if (null != handlers)
            {
                handlers(null, new ConvertEventArgs(
                    new CtrlIdInfo(ctrl, tagid, null), typeof(CtrlIdInfo)));
            }
            #endregion
        }

        /// <summary>
        /// Get Control string by calling GetString with format, and notify any subscriber.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="formatStrId"></param>
        /// <param name="args">Format String params</param>
        public static void GetString(Control ctrl, string formatStrId, params string[] args)
        {
            if (null == ctrl)
            {
                throw new ArgumentNullException("ctrl");
            }

            if (null == args)
            {
                throw new ArgumentNullException("args");
            }

            string usedformatStrId = (null == formatStrId) ? string.Empty : formatStrId;

            // The format and every argument are resource ids looked up with GetStrOrId, so an
            // unknown argument shows as its id.
            string format = GetStrOrId(usedformatStrId);

            string[] argStrs = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                argStrs[i] = GetStrOrId(args[i]);
            }

            // string.Format throws FormatException if the translated format refers to more
            // arguments than were given.
            string text = string.Format(format, argStrs);

            ctrl.Text = text;

            #region Raise event
            EventHandler<ConvertEventArgs> handlers = ResManager.CtrlIdBindingNotify;
            if (null != handlers)
            {
                // The event carries the untranslated ids, so a subscriber can translate them again
                // for another culture.
                handlers(null, new ConvertEventArgs(
                    new CtrlIdInfo(ctrl, usedformatStrId, new List<string>(args)), typeof(CtrlIdInfo)));
            }
            #endregion
        }

        /// <summary>
        /// Get DataGridViewColumn string by calling GetStrOrId, and notify any subscriber.
        /// </summary>
        /// <param name="dgvColumn"></param>
        /// <param name="id"></param>
        public static void GetStrOrId(DataGridViewColumn dgvColumn, string id)
        {
            if (null == dgvColumn)
            {
                throw new ArgumentNullException("dgvColumn");
            }
            string tagid = (null == id) ? string.Empty : id;
            string text = GetStrOrId(tagid);
            // Columns get HeaderText rather than Text.
            dgvColumn.HeaderText = text;

            #region Raise event
            EventHandler<ConvertEventArgs> handlers = ResManager.CtrlIdBindingNotify;
            if (null != handlers)
            {
                handlers(null, new ConvertEventArgs(
                    new DgvColumnIdInfo(dgvColumn, tagid, null), typeof(DgvColumnIdInfo)));
            }
            #endregion
        }

        #endregion

    }

    /// <summary>
    /// Define the data struct about a Control and Binded Id info in ResManager 
    /// We can get control binding resource id info in ResManager from this class 
    /// </summary>
    public class CtrlIdInfo
    {
        /// <summary>
        /// A null control or id is rejected. formatArgs may be null when the text is not formatted.
        /// </summary>
        public CtrlIdInfo(Control ctrl, string id, IList<string> formatArgs)
        {
            if (null == ctrl)
            {
                throw new ArgumentNullException("ctrl");
            }

            if (null == id)
            {
                throw new ArgumentNullException("id");
            }

            this.Ctrl = ctrl;
            this.CtrlRelatedId = id;
            this.CtrlFormatStringArgs = formatArgs;
        }

        /// <summary>
        /// The Control
        /// </summary>
        public Control Ctrl
        {
            get;
            private set;
        }

        /// <summary>
        /// The LanguageID Text in the resource file.
        /// </summary>
        public string CtrlRelatedId
        {
            get;
            private set;
        }

        /// <summary>
        /// List of NLS resource ID text which compose formate string of this control
        /// </summary>
        public IList<string> CtrlFormatStringArgs
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Define the data struct about a DataGridViewColumn and Binded Id info in ResManager 
    /// We can get control binding resource id info in ResManager from this class 
    /// </summary>
    public class DgvColumnIdInfo
    {
        public DgvColumnIdInfo(DataGridViewColumn dgvCol, string id, IList<string> formatArgs)
        {
            if (null == dgvCol)
            {
                throw new ArgumentNullException("dgvCol");
            }

            if (null == id)
            {
                throw new ArgumentNullException("id");
            }

            this.DgvColumn = dgvCol;
            this.DgvColRelatedId = id;
            this.DgvColFormatStringArgs = formatArgs;
        }

        /// <summary>
        /// DataGridView Column
        /// </summary>
        public DataGridViewColumn DgvColumn
        {
            get;
            private set;
        }

        /// <summary>
        /// The LanguageID Text in the resource file.
        /// </summary>
        public string DgvColRelatedId
        {
            get;
            private set;
        }

        /// <summary>
        /// List of NLS resource ID text which compose formate string of this control
        /// </summary>
        public IList<string> DgvColFormatStringArgs
        {
            get;
            private set;
        }
    }
}
