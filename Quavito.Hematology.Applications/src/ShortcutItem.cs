/*
 * One shortcut-input entry: the text to insert, a note on it, two code strings and a flag for
 * whether the user may delete it. It converts itself to a flat ConfigStoreDictionary with one key
 * per field, named in fieldmap, and back again; ShortcutFieldItemCollection uses these calls for
 * each entry of its item array. Equality compares all five fields, while Clone goes through the
 * copy constructor.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// 快捷输入项
    /// </summary>
    [DataContract(Namespace = "http://lab-vendor.example/")]
    public class ShortcutItem : IConfigData, IEquatable<ShortcutItem>, ICloneable
    {
        /// <summary>
        /// 配置文件模板名
        /// </summary>
        private const string templateName = "ShortcutItem";

        /// <summary>
        /// 快捷添加的输入的内容
        /// </summary>
        private string content = string.Empty;

        /// <summary>
        /// 内容的注释
        /// </summary>
        private string comment = string.Empty;

        /// <summary>
        /// 理检（检验内容）的考试代码
        /// </summary>
        private string code = string.Empty;

        /// <summary>
        /// 理检（检验内容）的缩写码
        /// </summary>
        private string spellCode = string.Empty;

        /// <summary>
        /// 记录是否可以被用户删除
        /// </summary>
        private bool isAllowUserDelete = true;

        /// <summary>
        /// Initializes a new instance of the ShortcutItem class.
        /// </summary>
        public ShortcutItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ShortcutItem class.
        /// </summary>
        /// <param name="srcContent">srcContent</param>
        /// <param name="srcComment">srcComment</param>
        /// <param name="srcCode">srcCode</param>
        /// <param name="srcSpellCode">srcSpellCode</param>
        public ShortcutItem(string srcContent, string srcComment, string srcCode, string srcSpellCode, bool srcIsAllowUserDelete = true)
        {
            // Null strings are rejected so the fields keep the non-null state they start with; the
            // default constructor leaves all four strings empty and the flag true.
            if (null == srcContent) throw new ArgumentNullException("srcContent");
            if (null == srcComment) throw new ArgumentNullException("srcComment");
            if (null == srcCode) throw new ArgumentNullException("srcCode");
            if (null == srcSpellCode) throw new ArgumentNullException("srcSpellCode");
            this.content = srcContent;
            this.comment = srcComment;
            this.code = srcCode;
            this.spellCode = srcSpellCode;
            // srcIsAllowUserDelete defaults to true, matching the field's initial value, so
            // callers who omit it get an item the user can delete.
            this.isAllowUserDelete = srcIsAllowUserDelete;
        }

        /// <summary>
        /// Initializes a new instance of the ShortcutItem class.
        /// </summary>
        /// <param name="src">src</param>
        public ShortcutItem(ShortcutItem src)
        {
            if (null == src) throw new ArgumentNullException("src");
            // Copies each of the five fields; the strings are immutable, so the copy shares
            // nothing that can change under it.
            this.content = src.content;
            this.comment = src.comment;
            this.code = src.code;
            this.spellCode = src.spellCode;
            this.isAllowUserDelete = src.isAllowUserDelete;
        }

        /// <summary>
        /// Gets 配置文件模板名
        /// </summary>
        public string TemplateName
        {
            get { return templateName; }
        }

        /// <summary>
        /// Gets or sets 快捷添加的输入的内容
        /// </summary>
        [DataMember]
        public string Content
        {
            get { return this.content; }
            // Unlike the constructor, the property setters accept null and store it as given.
            set { this.content = value; }
        }

        /// <summary>
        /// Gets or sets 内容的注释
        /// </summary>
        [DataMember]
        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        /// <summary>
        /// Gets or sets 理检（检验内容）的考试代码
        /// </summary>
        [DataMember]
        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        /// <summary>
        /// Gets or sets 理检（检验内容）的缩写码
        /// </summary>
        [DataMember]
        public string SpellCode
        {
            get { return this.spellCode; }
            set { this.spellCode = value; }
        }

        /// <summary>
        /// Gets or sets 是否可以被用户删除
        /// </summary>
        [DataMember]
        public bool IsAllowUserDelete
        {
            get { return this.isAllowUserDelete; }
            set { this.isAllowUserDelete = value; }
        }

        public static bool operator ==(ShortcutItem obj1, ShortcutItem obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ShortcutItem obj1, ShortcutItem obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            // Returns an independent copy via the copy constructor; ShortcutFieldItemCollection
            // relies on this to deep-copy its items.
            return new ShortcutItem(this);
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // Each field is written under its fieldmap name; renaming an entry in fieldmap changes
            // the key that both this method and ToConfigObject use.
            storeObject[fieldmap[0]] = new ConfigNode(this.content);
            storeObject[fieldmap[1]] = new ConfigNode(this.comment);
            storeObject[fieldmap[2]] = new ConfigNode(this.code);
            storeObject[fieldmap[3]] = new ConfigNode(this.spellCode);
            // The flag is written with bool.ToString, giving "True" or "False".
            storeObject[fieldmap[4]] = new ConfigNode(this.isAllowUserDelete.ToString());

            return storeObject;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject) throw new ArgumentNullException("storeObject");

            // Values are read back under the same fieldmap keys written by ToStoreObject; the
            // method returns true once all five are read.
            this.content = storeObject[fieldmap[0]].ValueNode;
            this.comment = storeObject[fieldmap[1]].ValueNode;
            this.code = storeObject[fieldmap[2]].ValueNode;
            this.spellCode = storeObject[fieldmap[3]].ValueNode;
            // The text is converted by CfgConverter.To with true as the second argument, the same
            // value the field starts with.
            this.isAllowUserDelete = CfgConverter.To(storeObject[fieldmap[4]].ValueNode, true);
            return true;
        }

        public bool Equals(ShortcutItem other)
        {
            if (ReferenceEquals(other, null)) return false;
            // All five fields must match, with ordinal string comparison for the four strings.
            return this.content == other.content
                && this.comment == other.comment
                && this.code == other.code
                && this.spellCode == other.spellCode
                && this.isAllowUserDelete == other.isAllowUserDelete;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ShortcutItem);
        }

        public override int GetHashCode()
        {
            // Hashes content only; items equal under Equals have the same content, so their hashes
            // agree.
            return this.content.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ShortcutItem(content={0}, comment={1}, code={2}, spellCode={3}, isAllowUserDelete={4})", this.content, this.comment, this.code, this.spellCode, this.isAllowUserDelete);
        }

        /// <summary>
        /// Field names used as store keys; positions 0 to 4 are content, comment, code, spellCode
        /// and the delete flag.
        /// </summary>
        private static readonly string[] fieldmap = new[] { "Content", "Comment", "Code", "SpellCode", "IsAllowUserDelete" };
    }
}
