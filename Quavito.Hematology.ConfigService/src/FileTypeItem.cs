/*
 * Describes one configuration file: its ConfigType, file name, XML root name and whether writing
 * is allowed, all fixed at construction. Internal properties carry the loaded XmlDocument, a dirty
 * flag, whether the initial repair has run and an untyped owner. Clone copies every field, but the
 * copy shares the same XmlDocument and owner instances with the original.
 */
namespace Quavito.Hematology.ConfigService
{
    using System.Xml;

    public class FileTypeItem
        {

        #region Constructor
            public FileTypeItem(ConfigType type, string fileName, string xmlroot, bool enablewrite)
            {
                fileType = type;

                this.fileName = fileName;

                this.xmlRoot = xmlroot;

                this.enableWrite = enablewrite;

                this.doneInitRepair = false;
            }

            /// <summary>
            /// Files created through this overload are writable.
            /// </summary>
            public FileTypeItem(ConfigType type, string fileName, string xmlroot)
                : this(type, fileName, xmlroot, true)
            {
                
            }

        #endregion Constructor

        #region Propertys

        public ConfigType FileType
        {
            get
            {
                return fileType;
            }
        }

        public string XmlRoot
        {
            get
            {
                return this.xmlRoot;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        /// <summary>
        /// Returns the write flag given at construction; nothing changes it afterwards.
        /// </summary>
        public bool CanWrite
        {
            get
            {
                return this.enableWrite;
            }
        }

        /// <summary>
        /// get/set indicate if current file is user set path.
        /// </summary>
        public bool IsCustomPath
        {
            get
            {
                return this.isCustomPath;
            }

            // Only code in the same assembly can set this.
            internal set
            {
                this.isCustomPath = value;
            }
        }
        #endregion Propertys

        #region Internal Propertys

        /// <summary>
        /// get/set indicate if current file is dirty
        /// </summary>
        internal bool DocIsDirty
        {
            get
            {
                return this.dirty;
            }

            set
            {
                this.dirty = value;
            }
        }

        /// <summary>
        /// The document is held by reference, and Clone passes the same instance on.
        /// </summary>
        internal XmlDocument XmlDoc
        {
            get
            {
                return this.xmlDoc;
            }

            set
            {
                this.xmlDoc = value;
            }
        }

        /// <summary>
        /// get/set indicate repair operation done before the first load file,
        /// for the file created implicitly, status will be rested to false.
        /// </summary>
        internal bool DoneInitRepair
        {
            get
            {
                return this.doneInitRepair;
            }

            set
            {
                this.doneInitRepair = value;
            }
        }

        /// <summary>
        /// Typed as object, with no checks on what is stored.
        /// </summary>
        internal object Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }
        #endregion Internal Propertys

        #region Internal Method

        /// <summary>
        /// Flags are value copies that can diverge after cloning, while XmlDoc and Owner remain the
        /// same objects in both items.
        /// </summary>
        internal FileTypeItem Clone()
        {
            FileTypeItem filetype = new FileTypeItem(this.fileType, this.fileName, this.xmlRoot, this.enableWrite);

            filetype.dirty = this.dirty;
            filetype.doneInitRepair = this.doneInitRepair;
            filetype.isCustomPath = this.isCustomPath;
            filetype.owner = this.owner;
            filetype.xmlDoc = this.xmlDoc;

            return filetype;
            
        }
        #endregion Internal Method
        #region Fields

        private bool enableWrite = true;

        private ConfigType fileType;

        private string fileName;

        private string xmlRoot;

        private XmlDocument xmlDoc;

        private bool dirty = false;

        private bool isCustomPath= false;

        private bool doneInitRepair = false;

        private object owner = null;
        #endregion        
    }
}
