/*
 * Loads LIS coding tables from XML files into in-memory DataTables and answers lookups by class
 * and element name. Each LisEncodeSystem owns one table whose primary key is the pair (Class,
 * Name). Static initialization builds a default system, one system per protocol version, and a
 * second one under a "_Crp" key when that version has a Crp sub-path. EncodeElements binds a
 * system to one class name so callers can look up elements by name alone. Every lookup builds a
 * new LisCodeElement from the matching row, so changing a returned element never touches the
 * table.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Column names of the code table. The same constants are used when the table is built,
    /// filtered, searched and read back, so they must stay consistent across those steps.
    /// </summary>
    internal class TableColNames
    {
        public const string Class = "Class";
        public const string Name = "Name";
        public const string CodeId = "ID";
        public const string CodeName = "CodeName";
        public const string EncodeSys = "EncodeSys";

        private TableColNames()
        {
        }
    }

    /// <summary>
    /// 编码系统某一类元素的（Class）封装
    /// </summary>
    public class EncodeElements
    {
        /// <summary>
        /// The view holds no rows of its own; every lookup is delegated to this system with the
        /// stored class name.
        /// </summary>
        private LisEncodeSystem sys;
        private string classname;

        /// <summary>
        /// Rejects a null system or an empty class name, so GetElement always receives a non-empty
        /// class from a view.
        /// </summary>
        internal EncodeElements(LisEncodeSystem srcSys, string srcClassName)
        {
            if (srcSys == null)
            {
                throw new System.ArgumentNullException("srcSys");
            }

            if (string.IsNullOrEmpty(srcClassName))
            {
                throw new System.ArgumentNullException("srcClassName");
            }

            this.sys = srcSys;
            this.classname = srcClassName;
        }

        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="name">编码系统中Class元素下Name对应的元素名称</param>
        /// <returns>编码系统中实体。找不到返回null</returns>
        public LisCodeElement this[string name]
        {
            get
            {
                return this.sys.GetElement(this.classname, name);
            }
        }

        /// <summary>
        /// 尝试根据Name字段的内容查找编码系统中的实体项。
        /// </summary>
        /// <param name="name">编码系统中Class元素下Name对应的元素名称</param>
        /// <param name="element">结果元素。找不到返回null</param>
        /// <returns>查找是否成功</returns>
        public bool TryGetElement(string name, out LisCodeElement element)
        {
            // A miss leaves element null and returns false, and so does a null or empty name.
            element = this.sys.GetElement(this.classname, name);

            return null != element;
        }
    }

    /// <summary>
    /// 编码系统中实体
    /// </summary>
    public class LisCodeElement : System.ICloneable
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LisCodeElement(string srcClassName, string srcName,
            string srcCodeId, string srcCodeName, string srcCodeSystem)
        {
            ClassName = srcClassName;
            Name = srcName;
            CodeId = srcCodeId;
            CodeName = srcCodeName;
            CodeSystem = srcCodeSystem;
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        internal LisCodeElement()
        {
            this.ClassName = string.Empty;
            this.Name = string.Empty;
            this.CodeId = string.Empty;
            this.CodeName = string.Empty;
            this.CodeSystem = string.Empty;
        }

        /// <summary>
        /// Copy constructor behind Clone and both variant generators; the original element is never
        /// modified by them.
        /// </summary>
        internal LisCodeElement(LisCodeElement src)
        {
            if (src == null)
            {
                throw new System.ArgumentNullException("src");
            }

            ClassName = src.ClassName;
            Name = src.Name;
            CodeId = src.CodeId;
            CodeName = src.CodeName;
            CodeSystem = src.CodeSystem;
        }

        public string ClassName
        {
            get;
            internal set;
        }

        public string Name
        {
            get;
            internal set;
        }

        public string CodeId
        {
            get;
            internal set;
        }

        public string CodeName
        {
            get;
            internal set;
        }

        public string CodeSystem
        {
            get;
            internal set;
        }

        /// <summary>
        /// Returns a modified copy. With CodeId "1001" and extraId "7" the copy gets "1001-7", and
        /// a non-empty useName replaces CodeName outright. An empty argument leaves the matching
        /// field as copied.
        /// </summary>
        public LisCodeElement GenerateExtraIdWithUserCodeNameVariant(string extraId, string useName)
        {
            LisCodeElement e = new LisCodeElement(this);
            if (!string.IsNullOrEmpty(extraId))
            {
                e.CodeId = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}-{1}", this.CodeId, extraId);
            }

            if (!string.IsNullOrEmpty(useName))
            {
                e.CodeName = useName;
            }

            return e;
        }

        /// <summary>
        /// 为CodeId + extraId，CodeName + extraName生成一个变种对象
        /// </summary>
        public LisCodeElement GenerateExtraIdNameVariant(string extraId, string extraName)
        {
            LisCodeElement e = new LisCodeElement(this);
            if (!string.IsNullOrEmpty(extraId))
            {
                e.CodeId = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}-{1}", this.CodeId, extraId);
            }
            if (!string.IsNullOrEmpty(extraName))
            {
                // Unlike the other variant, the extra name is appended: CodeName "A" with
                // extraName "B" becomes "A-B".
                e.CodeName = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}-{1}", this.CodeName, extraName);
            }

            return e;
        }

        public object Clone()
        {
            return new LisCodeElement(this);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "LisCodeElement(CodeId={0}, CodeName={1}, CodeSystem={2})",
                this.CodeId, this.CodeName, this.CodeSystem);
        }
    }

    /// <summary>
    /// 编码系统
    /// </summary>
    public sealed class LisEncodeSystem
    {
        /// <summary>
        /// Appended to a protocol version to form the cache key of its Crp variant, both when the
        /// cache is filled and when it is queried.
        /// </summary>
        private const string CrpPostfix = "_Crp";

        private readonly DataTable codeSet;
        private readonly string subpath = string.Empty;

        /// <summary>
        /// Fallback returned by GetsEncodeSystem for unknown keys. Static field initializers run in
        /// text order, so this file is loaded before the per-version cache.
        /// </summary>
        private static LisEncodeSystem defaultEncodeSys = new LisEncodeSystem("LisEncoder\\QuavitoEncodeSys.xml");
        private static Dictionary<string, LisEncodeSystem> encodeSyss = CreateEncodeSyss();

        /// <summary>
        /// 构造函数
        /// </summary>
        private LisEncodeSystem(string srcSubPath)
        {
            // A null path is stored as empty, and CreateTable then returns an empty table without
            // reading any file.
            this.subpath = (srcSubPath == null) ? string.Empty : srcSubPath;
            this.codeSet = CreateTable(srcSubPath);
        }

        private LisEncodeSystem()
        {
        }

        /// <summary>
        /// 调试系统中诊断服务项元素封装
        /// </summary>
        public EncodeElements Services
        {
            get
            {
                // Each access builds a new view bound to the class "Service", the enum member's
                // name, which is the same value Init writes into the Class column.
                return new EncodeElements(this, EncodeClassType.Service.ToString());
            }
        }

        /// <summary>
        /// 调试系统的统计量元素封装
        /// </summary>
        public EncodeElements Attributes
        {
            get
            {
                return new EncodeElements(this, EncodeClassType.Attributes.ToString());
            }
        }

        /// <summary>
        /// 调试系统的参数元素封装
        /// </summary>
        public EncodeElements Parameters
        {
            get
            {
                return new EncodeElements(this, EncodeClassType.Params.ToString());
            }
        }

        /// <summary>
        /// 调试系统的报警信号元素封装
        /// </summary>
        public EncodeElements Alerts
        {
            get
            {
                return new EncodeElements(this, EncodeClassType.Alerts.ToString());
            }
        }

        /// <summary>
        /// 调试系统的第三方扫描参数元素封装
        /// </summary>
        public EncodeElements ScanningParams
        {
            get
            {
                return new EncodeElements(this, EncodeClassType.ScanningParams.ToString());
            }
        }

        /// <summary>
        /// 调试系统的第三方评论结果参数元素封装
        /// </summary>
        public EncodeElements ScanningCommentAttributes
        {
            get
            {
                return new EncodeElements(this, EncodeClassType.ScanningCommentAttributes.ToString());
            }
        }


        /// <summary>
        /// With ("V", true) the key is "V_Crp", and any key not in the cache yields the default
        /// system rather than null. A null version with withCrp false makes ContainsKey throw
        /// ArgumentNullException; with withCrp true it becomes the key "_Crp".
        /// </summary>
        public static LisEncodeSystem GetsEncodeSystem(string protocolVersion, bool withCrp)
        {
            protocolVersion = withCrp ? (protocolVersion + CrpPostfix) : protocolVersion;
            if (!encodeSyss.ContainsKey(protocolVersion))
            {
                return defaultEncodeSys;
            }

            return encodeSyss[protocolVersion];
        }

        /// <summary>
        /// 获取该编码系统的所有元素
        /// </summary>
        public List<LisCodeElement> GetAllCodes()
        {
            var result = new List<LisCodeElement>();
            DataRowCollection rows = codeSet.Rows;
            // Copies every row in table order. The string casts rely on AddClassValues having
            // filled all five columns of each row.
            foreach (DataRow dataRow in rows)
            {
                LisCodeElement element = new LisCodeElement()
                {
                    ClassName = (string)dataRow[TableColNames.Class],
                    Name = (string)dataRow[TableColNames.Name],
                    CodeId = (string)dataRow[TableColNames.CodeId],
                    CodeName = (string)dataRow[TableColNames.CodeName],
                    CodeSystem = (string)dataRow[TableColNames.EncodeSys],
                };
                result.Add(element);
            }

            return result;
        }

        /// <summary>
        /// 尝试获取编码系统的指定直方图编码元素封装
        /// </summary>
        /// <param name="histName">HIST_*，见EncodeSysKit.HIST_* 约束（2013-9-11）</param>
        public bool TryGetHist(string histName, out EncodeElements elements)
        {
            elements = null;
            if (string.IsNullOrEmpty(histName))
            {
                return false;
            }

            // Histogram rows are stored under "Hist.<name>", so "X" is sought as class "Hist.X".
            // Single quotes are doubled because the value sits inside a quoted DataTable.Select
            // filter literal: "A'B" becomes "Hist.A''B".
            string classname = string.Format("{0}.{1}", EncodeClassType.Hist.ToString(), histName);
            DataRow[] rows = codeSet.Select(string.Format("{0} = '{1}'", TableColNames.Class, classname.Replace("'", "''")));
            // The view is handed out only when at least one row carries this class.
            if (rows == null || rows.Length <= 0)
            {
                return false;
            }

            elements = new EncodeElements(this, classname);
            return true;
        }

        /// <summary>
        /// 尝试获取编码系统的指定散点图编码元素封装
        /// </summary>
        public bool TryGetScatter(string scatterName, out EncodeElements elements)
        {
            elements = null;
            if (string.IsNullOrEmpty(scatterName))
            {
                return false;
            }

            // Uses the same scheme as TryGetHist, with the "Scatter." prefix.
            string classname = string.Format("{0}.{1}", EncodeClassType.Scatter.ToString(), scatterName);
            DataRow[] rows = codeSet.Select(string.Format("{0} = '{1}'", TableColNames.Class, classname.Replace("'", "''")));
            if (rows == null || rows.Length <= 0)
            {
                return false;
            }

            elements = new EncodeElements(this, classname);
            return true;
        }

        /// <summary>
        /// 尝试获取编码系统的指定曲线图编码元素封装
        /// </summary>
        public bool TryGetChroma(out EncodeElements elements)
        {
            elements = null;

            // Chroma entries use the bare class name with no suffix, so no caller input enters the
            // filter and no quote escaping is done.
            string classname = EncodeClassType.Chroma.ToString();
            DataRow[] rows = codeSet.Select(string.Format("{0} = '{1}'", TableColNames.Class, classname));
            if (rows == null || rows.Length <= 0)
            {
                return false;
            }

            elements = new EncodeElements(this, classname);
            return true;
        }

        /// <summary>
        /// Looks up class "HemaGraph.&lt;className&gt;" as TryGetHist does. A file without a
        /// HemaGraph section has no such rows, so the method returns false.
        /// </summary>
        public bool TryGetHemaEncodeElement(string className, out EncodeElements elements)
        {
            elements = null;

            if (string.IsNullOrEmpty(className))
            {
                return false;
            }

            string classname = string.Format("{0}.{1}", EncodeClassType.HemaGraph.ToString(), className);

            DataRow[] rows = codeSet.Select(string.Format("{0} = '{1}'", TableColNames.Class, classname.Replace("'", "''")));
            if (rows == null || rows.Length <= 0)
            {
                return false;
            }

            elements = new EncodeElements(this, classname);
            return true;
        }

        internal LisCodeElement GetElement(string classname, string name)
        {
            if (string.IsNullOrEmpty(classname))
            {
                return null;
            }

            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Rows.Find searches by the primary key, so the values must be given in key column
            // order: class first, then name.
            DataRow dataRow = this.codeSet.Rows.Find(new object[] { classname, name });
            if (dataRow == null)
            {
                return null;
            }

            // A fresh element per call means callers never share the table's data.
            LisCodeElement result = new LisCodeElement();
            LoadValue(dataRow, result);
            return result;
        }

        /// <summary>
        /// Adds two entries per version when a Crp sub-path exists: version "V" yields the keys "V"
        /// and "V_Crp". A version listed twice makes Dictionary.Add throw, which surfaces as a
        /// TypeInitializationException on first use of the class.
        /// </summary>
        private static Dictionary<string, LisEncodeSystem> CreateEncodeSyss()
        {
            var newCache = new Dictionary<string, LisEncodeSystem>();
            var allVersions = LisProtocolWords.GetsAllProtocolVersions();
            foreach (var version in allVersions)
            {
                newCache.Add(version, new LisEncodeSystem(LisProtocolWords.GetsProtocolSubPath(version)));

                var subPathWithCrp = LisProtocolWords.GetsProtocolSubPathWithCrp(version);
                if (!string.IsNullOrEmpty(subPathWithCrp))
                {
                    newCache.Add(version + CrpPostfix, new LisEncodeSystem(subPathWithCrp));
                }
            }

            return newCache;
        }

        private static DataTable CreateTable(string subpath)
        {
            DataTable table = new DataTable("LisCodeSet");
            // Locale and the default CaseSensitive value of false govern string comparison. Find
            // and Select therefore match names ignoring case under the current culture, and two
            // names that differ only in case collide on the primary key.
            table.Locale = System.Globalization.CultureInfo.CurrentCulture;
            System.Type stype = typeof(string);
            table.Columns.Add(TableColNames.Class, stype);
            table.Columns.Add(TableColNames.Name, stype);
            table.Columns.Add(TableColNames.CodeId, stype);
            table.Columns.Add(TableColNames.CodeName, stype);
            table.Columns.Add(TableColNames.EncodeSys, stype);

            // Class, Name and ID must be non-null. CodeName and EncodeSys may be DBNull, and
            // LoadValue maps a DBNull EncodeSys to an empty string.
            table.Columns[0].AllowDBNull = false;
            table.Columns[1].AllowDBNull = false;
            table.Columns[2].AllowDBNull = false;
            // Because of this key, two child elements with the same tag name under one section
            // make Rows.Add throw a ConstraintException while the file loads.
            DataColumn[] cols = new DataColumn[] { table.Columns[0], table.Columns[1] };
            table.PrimaryKey = cols;  // Class. Name 构成表的主键

            if (!string.IsNullOrEmpty(subpath))
            {
                Init(table, subpath);
            }

            return table;
        }

        private static bool Init(DataTable set, string subPath)
        {
            // The sub-path is resolved against the application base directory, not the current
            // working directory.
            string startupPath = System.AppDomain.CurrentDomain.BaseDirectory;
            string path = Path.Combine(startupPath, subPath);

            XmlDocument document = new XmlDocument();
            // With a null XmlResolver, the loader does not resolve external entities or DTDs
            // referenced by the file.
            document.XmlResolver = null;
            document.Load(path);
            // The first four sections are passed on without a null check, so a file missing any of
            // them fails with an exception. Loading errors propagate, so the method only ever
            // returns true.
            XmlNode node = document.SelectSingleNode("/root/UniversalServiceId");
            AddClassValues(set, EncodeClassType.Service.ToString(), node);

            node = document.SelectSingleNode("/root/Attributes");
            AddClassValues(set, EncodeClassType.Attributes.ToString(), node);

            node = document.SelectSingleNode("/root/Parameters");
            AddClassValues(set, EncodeClassType.Params.ToString(), node);

            node = document.SelectSingleNode("/root/Alerts");
            AddClassValues(set, EncodeClassType.Alerts.ToString(), node);

            // Histogram and scattergram sections are required in the same way. Chromatogram,
            // HemaGraph and the two third-party sections are optional and are skipped when absent.
            LoadHistCodeEntries(set, document);

            LoadScatterCodeEntries(set, document);

            // 加载Chroma
            node = document.SelectSingleNode("/root/Chromatogram");
            if (node != null)
            {
                AddClassValues(set, EncodeClassType.Chroma.ToString(), node);
            }

            // HemaGraph
            LoadHemaGraphCodeEntries(set, document);

            LoadScanningParamCodeEntries(set, document);

            LoadScanningCommentAttributeCodeEntries(set, document);

            return true;
        }

        private static void LoadHistCodeEntries(DataTable set, XmlDocument document)
        {
            string classPrefix = EncodeClassType.Hist.ToString();

            XmlNode node = document.SelectSingleNode("/root/HISTOGRAM");
            // Each child element becomes its own class; a child <X> gives class "Hist.X", and that
            // child's own children become the entries.
            foreach (XmlNode item in node.ChildNodes)
            {
                AddClassValues(set, string.Format("{0}.{1}", classPrefix, item.Name), item);
            }
        }

        private static void LoadScatterCodeEntries(DataTable set, XmlDocument document)
        {
            string classPrefix = EncodeClassType.Scatter.ToString();

            XmlNode node = document.SelectSingleNode("/root/Scattergram");
            foreach (XmlNode item in node.ChildNodes)
            {
                AddClassValues(set, string.Format("{0}.{1}", classPrefix, item.Name), item);
            }
        }

        /// <summary>
        /// A file without a HemaGraph section adds no rows here.
        /// </summary>
        private static void LoadHemaGraphCodeEntries(DataTable set, XmlDocument document)
        {
            string classPrefix = EncodeClassType.HemaGraph.ToString();

            XmlNode node = document.SelectSingleNode("/root/HemaGraph");
            if (node == null)
            {
                return;
            }

            foreach (XmlNode item in node.ChildNodes)
            {
                AddClassValues(set, string.Format("{0}.{1}", classPrefix, item.Name), item);
            }
        }

        /// <summary>
        /// The third-party sections are flat: all their children go into one class rather than one
        /// class per child.
        /// </summary>
        private static void LoadScanningParamCodeEntries(DataTable set, XmlDocument document)
        {
            XmlNode node = document.SelectSingleNode("/root/ThirdPartyScanningParams");
            if (node == null)
            {
                return;
            }

            AddClassValues(set, EncodeClassType.ScanningParams.ToString(), node);
        }

        private static void LoadScanningCommentAttributeCodeEntries(DataTable set, XmlDocument document)
        {
            XmlNode node = document.SelectSingleNode("/root/ThirdPartyScanningAttributes");
            if (node == null)
            {
                return;
            }

            AddClassValues(set, EncodeClassType.ScanningCommentAttributes.ToString(), node);
        }

        private static void AddClassValues(DataTable set, string classname, XmlNode node)
        {
            // Each child node becomes one row. The tag name is Name, and the id, name and
            // EncodeSys attributes supply CodeId, CodeName and EncodeSys. A child lacking any of
            // these attributes makes the indexer return null, and the .Value access then throws.
            foreach (XmlNode item in node.ChildNodes)
            {
                set.Rows.Add(new object[]{
                    classname, item.Name, item.Attributes["id"].Value,
                    item.Attributes["name"].Value,
                    item.Attributes["EncodeSys"].Value});
            }
        }

        private static void LoadValue(DataRow dataRow, LisCodeElement element)
        {
            element.ClassName = dataRow[TableColNames.Class].ToString();
            element.Name = dataRow[TableColNames.Name].ToString();
            element.CodeId = dataRow[TableColNames.CodeId].ToString();
            element.CodeName = dataRow[TableColNames.CodeName].ToString();
            object encodeSys = dataRow[TableColNames.EncodeSys];
            // EncodeSys is the one column that may hold DBNull; it is mapped to an empty string so
            // CodeSystem is never null.
            element.CodeSystem = (System.DBNull.Value != encodeSys && encodeSys != null) ? encodeSys.ToString() : string.Empty;
        }
    }
}
