using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Reviewer settings, stored under the "AutoAudit" name in RuleConfig.xml. Equality, hashing
    /// and the stored form cover the auditor and the re-examination flag only.
    /// </summary>
    public class AutoAuditConfig : BaseConfigDataWithFile, IEquatable<AutoAuditConfig>
    {
        public const string DefaultAutoAuditor = "admin";
        public const string DefaultSignature = "admin";
        public const bool DefaultUseReexamRulesOnly = true;
        /// <summary>
        /// Store keys: index 0 is the auditor and index 1 is the flag. ToStoreObject and
        /// ToConfigObject must use the same indices, or saved values are read back into the wrong
        /// field.
        /// </summary>
        private static string[] fieldsmap =
         new string[]
             {
                 "auditor",        
                 "useReexamRulesOnly"
             };

        public const string ConfigName = "AutoAudit";

        private static object syncObject = new object();
        /// <summary>
        /// The signature is process-wide and static. It is never written to the store and never
        /// compared in Equals.
        /// </summary>
        private static string signature = DefaultSignature;

        private string auditor = DefaultAutoAuditor;
        private bool useReexamRulesOnly = DefaultUseReexamRulesOnly;

        public AutoAuditConfig() : base(ConfigName, "RuleConfig.xml")
        { }

        /// <summary>
        /// 审核人签名数据
        /// </summary>
        /// <value>
        /// The signature.
        /// </value>
        public static string Signature
        {
            get
            {
                // The lock guards only this static field between threads. The instance fields are
                // read and written without it.
                lock (syncObject)
                {
                    return signature;
                }
            }

            set
            {
                lock (syncObject)
                {
                    signature = value;
                }
            }
        }

        public string Auditor
        {
            get { return auditor; }
            set { auditor = value; }
        }

        public bool UseReexamRulesOnly
        {
            get { return useReexamRulesOnly; }
            set { useReexamRulesOnly = value; }
        }

        /// <summary>
        /// Falls back to DefaultAutoAuditor when the provider returns null. The finally block logs
        /// only in that case, after the return value has been computed.
        /// </summary>
        public static string GetAuditor()
        {
            AutoAuditConfig cfg = null;
            bool isCfgNotNull = false;
            try
            {
                cfg = ConfigProvider.New<AutoAuditConfig>();
                isCfgNotNull = cfg != null;
                return cfg == null ? DefaultAutoAuditor : cfg.auditor;
            }
            finally
            {
                Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>.RecordInfoIf(!isCfgNotNull, "AutoAuditConfig.GetAuditor:fail, cfg is {0}.", cfg);
            }
        }

        /// <summary>
        /// A missing config counts as true, which matches DefaultUseReexamRulesOnly.
        /// </summary>
        public static bool UseReexamOnly()
        {
            AutoAuditConfig cfg = null;
            bool isCfgNotNull = false;
            try
            {
                cfg = ConfigProvider.New<AutoAuditConfig>();
                isCfgNotNull = cfg != null;
                return cfg == null || cfg.useReexamRulesOnly;
            }
            finally
            {
                Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>.RecordInfoIf(!isCfgNotNull, "AutoAuditConfig.UseReexamOnly:fail, cfg is {0}.", cfg);
            }
        }

        public static bool operator ==(AutoAuditConfig obj1, AutoAuditConfig obj2)
        {
            // Both operators go through the same helper, so != always stays the negation of ==.
            return Utility.ObjectHelper.Equals<AutoAuditConfig>(obj1, obj2);
        }

        public static bool operator !=(AutoAuditConfig obj1, AutoAuditConfig obj2)
        {
            return !Utility.ObjectHelper.Equals<AutoAuditConfig>(obj1, obj2);
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            var node = new ConfigStoreDictionary();
            node.Add(fieldsmap[0], new ConfigNode(auditor));
            // bool.ToString writes "True" or "False", and bool.TryParse reads these back without
            // regard to case.
            node.Add(fieldsmap[1], new ConfigNode(useReexamRulesOnly.ToString()));
            return node;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // The auditor is taken as stored. A flag that does not parse as a bool makes the load
            // report false.
            auditor = storeObject[fieldsmap[0]].ValueNode;
            if (!bool.TryParse(storeObject[fieldsmap[1]].ValueNode, out useReexamRulesOnly))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(AutoAuditConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return this.auditor == other.auditor
                && this.useReexamRulesOnly == other.useReexamRulesOnly;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as AutoAuditConfig);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the auditor only. Equal configs always share an auditor, so this
            // agrees with Equals.
            return this.auditor.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "AutoAuditConfig(auditor={0}, useReexamRulesOnly={1})", this.auditor, this.useReexamRulesOnly);
        }
    }
}
