using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LabXpertServices
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ShortcutItem", Namespace = "http://lab-vendor.example/")]
    public class ShortcutItem : IEquatable<ShortcutItem>, IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string CodeField;
        private string CommentField;
        private string ContentField;
        private bool IsAllowUserDeleteField;
        private string SpellCodeField;

        public ShortcutItem() { }
        public ShortcutItem(string content, string comment, string code, string spellCode, bool isAllowUserDelete)
        {
            this.Content = content;
            this.Comment = comment;
            this.Code = code;
            this.SpellCode = spellCode;
            this.IsAllowUserDelete = isAllowUserDelete;
        }

        #region - Operators -

        public static bool operator ==(ShortcutItem obj1, ShortcutItem obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ShortcutItem obj1, ShortcutItem obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion - Operators -

        #region - IEquatable Interface -

        public bool Equals(ShortcutItem other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.Content == other.Content
                && this.Comment == other.Comment
                && this.Code == other.Code
                && this.SpellCode == other.SpellCode
                && this.IsAllowUserDelete == other.IsAllowUserDelete;
        }
        #endregion - IEquatable Interface -

        #region - System.Object -

        public override bool Equals(object obj)
        {
            return Equals(obj as ShortcutItem);
        }

        public override int GetHashCode()
        {
            return this.IsAllowUserDelete.GetHashCode();
        }
        #endregion - System.Object -

        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public string Code
        {
            get { return CodeField; }
            set { CodeField = value; }
        }

        [DataMember]
        public string Comment
        {
            get { return CommentField; }
            set { CommentField = value; }
        }

        [DataMember]
        public string Content
        {
            get { return ContentField; }
            set { ContentField = value; }
        }

        [DataMember]
        public bool IsAllowUserDelete
        {
            get { return IsAllowUserDeleteField; }
            set { IsAllowUserDeleteField = value; }
        }

        [DataMember]
        public string SpellCode
        {
            get { return SpellCodeField; }
            set { SpellCodeField = value; }
        }
    }
}
