/*
 * Loads unit conversion entries once per process from UnitConvertInfo.xml under the read-only
 * config root and answers lookups by parameter name and unit. The static field initializer runs
 * CreateUnitConvertInfos, which reads the file into a DataSet and flattens it. Each IndexTable row
 * gives a parameter, its display limits, a default unit and the name of a unit table, and each row
 * of that table becomes one UnitConvertInfo. A missing file or a file without tables throws during
 * type initialization, so every later use of the type fails.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml;
    using ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 单位与单位倍率的集合
    /// </summary>
    [DataContract(Namespace = Namespaces.Default)]
    public class UnitConvertInfoCollection
    {
        #region singleton
        /// <summary>
        /// Set during static initialization, so any exception from reading or parsing the file
        /// surfaces as a TypeInitializationException on first access to the type.
        /// </summary>
        private static UnitConvertInfoCollection instance = CreateUnitConvertInfos();

        /// <summary>
        /// UnitConvertInfoCollection类的唯一实例
        /// </summary>
        public static UnitConvertInfoCollection Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion singleton
        #region 属性和字段

        /// <summary>
        /// 获得和设置单位与单位倍率的集合
        /// </summary>
        [DataMember]
        public List<UnitConvertInfo> Infos { get; set; }

        /// <summary>
        /// 根据项目名和单位查询转换信息
        /// </summary>
        /// <param name="paramName">项目名</param>
        /// <param name="unit">单位</param>
        /// <returns>单位转换信息</returns>
        public UnitConvertInfo GetConvertInfo(string paramName, string unit)
        {
            // Uses exact, case-sensitive string matches; returns null when nothing matches, and
            // the first entry in file order when several do.
            return this.Infos.FirstOrDefault(u => u.ParamName == paramName && u.Unit == unit);
        }

        private static UnitConvertInfoCollection CreateUnitConvertInfos()
        {
            UnitConvertInfoCollection unitConvertInfos = new UnitConvertInfoCollection();
            DataSet unitSet = UnitConvertInfoCollection.ReadUnitConvertInfoConfig();

            unitConvertInfos.Infos = UnitConvertInfoCollection.ExtractUnitConvertInfo(unitSet);

            return unitConvertInfos;
        }

        private static DataSet ReadUnitConvertInfoConfig()
        {
            string path = Path.Combine(ConfigKeeper.ReadOnlyConfigRootPath, "UnitConvertInfo.xml");
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            DataSet set = new DataSet();
            set.Locale = CultureInfo.InvariantCulture;
            // With DTDs prohibited and no resolver, a file containing a DTD fails with an
            // XmlException.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                // ReadSchema takes column types from the schema inline in the file, and the casts
                // below rely on them.
                set.ReadXml(reader, XmlReadMode.ReadSchema);
            }

            if (set.Tables.Count <= 0)
            {
                throw new InvalidDataException();
            }

            return set;
        }

        /// <summary>
        /// 从数据集合中提取单位与单位倍率的集合
        /// </summary>
        /// <param name="unitSet">数据集合</param>
        /// <returns>单位与单位倍率的集合</returns>
        private static List<UnitConvertInfo> ExtractUnitConvertInfo(DataSet unitSet)
        {
            var indexTable = unitSet.Tables["IndexTable"];

            List<UnitConvertInfo> result = new List<UnitConvertInfo>();

            foreach (DataRow indexRow in indexTable.Rows)
            {
                string paramName = indexRow["ParamName"].ToString();
                string unitTableName = indexRow["UnitTable"].ToString();
                // These casts need double-typed columns with non-null values, or they throw
                // InvalidCastException.
                double minDisplay = (double)indexRow["MinDisPlay"];
                double maxDisplay = (double)indexRow["MaxDisplay"];
                string defaultUnit = indexRow["DefaultUnit"].ToString();

                var unitTable = unitSet.Tables[unitTableName];

                foreach (DataRow unitRow in unitTable.Rows)
                {
                    // An index row whose unit table has two rows yields two entries that share the
                    // parameter's limits and default unit but differ in unit name, Format digits,
                    // Power and ErrorFormat.
                    result.Add(new UnitConvertInfo(paramName, unitRow["UnitName"].ToString(), (int)unitRow["Format"], (double)unitRow["Power"], unitRow["ErrorFormat"].ToString(),
                        minDisplay, maxDisplay, defaultUnit));
                }
            }

            return result;
        }
        #endregion 属性和字段
    }
}
