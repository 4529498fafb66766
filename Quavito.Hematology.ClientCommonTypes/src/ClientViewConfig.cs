using System;
using Quavito.Hematology.ConfigService;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.ClientCommonTypes
{
    /// <summary>
    /// Describle the current work scope and other relative information
    /// </summary>
    public enum ClientViewType
    {
        /// <summary>
        /// First member, so its value is 0. ViewType holds it until stored values are loaded.
        /// </summary>
        None,
        /// <summary>
        /// Indicate the client in performing operator work
        /// </summary>
        Operator,
        /// <summary>
        /// Indicate the client in performing auditer work
        /// </summary>
        Auditer
    }

    /// <summary>
    /// Describle what infomation is useful for the client view
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:验证公共方法的参数", Justification = "<挂起>")]
    public sealed class ClientViewConfig :
        BaseConfigDataWithFile
    {
        public const string ConfigTemplateName = "ClientViewConfig";

        public ClientViewConfig()
            : base(ClientViewConfig.ConfigTemplateName, ConfigKeepFileWords.ClientViewConfigFileName)
        {
            // Loads stored values during construction, so callers need no separate read step.
            ConfigKeeper.GetConfigData(this.ConfigFileType, this);
        }

        /// <summary>
        /// Stored key names. The key UserID holds Signature. Renaming a key means files written
        /// earlier no longer supply that value.
        /// </summary>
        private static string[] fieldmap = { "ViewType", "UserID" };

        private ClientViewType viewType = ClientViewType.None;
        /// <summary>
        /// Gets or sets the current view
        /// </summary>
        public ClientViewType ViewType
        {
            get { return this.viewType; }
            set { this.viewType = value; }
        }

        private string signature = string.Empty;
        /// <summary>
        /// Gets or sets the operator's name or operator id
        /// </summary>
        public string Signature
        {
            get { return this.signature; }
            set { this.signature = value; }
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // Stored as the enum member name, so renaming a ClientViewType member changes how
            // existing files are read back.
            storeObject.Add(fieldmap[0], new ConfigNode(viewType.ToString()));
            storeObject.Add(fieldmap[1], new ConfigNode(this.signature));

            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            this.viewType =
                (ClientViewType)ClientViewConfig.EnumParse(typeof(ClientViewType),
                                                           storeObject[fieldmap[0]].ValueNode);

            this.signature = storeObject[fieldmap[1]].ValueNode;

            return true;
        }
    }
}
