/*
 * Loads an XML mapping of class properties to table columns and database types into one static
 * OrmMapDatas, then uses reflection to copy values between objects and DataRows or DbParameters.
 * The XML is read as Classes, then one child per class, then one child per table, then one child
 * per column, and is stored as class name to table name to property name to DBFieldInfo. Columns
 * that carry relationfield go to a separate per-class map, and relationtable entries are attached
 * to the table's RelationTables node. InitOrmMapDatas must run before any lookup, because every
 * other method reads the static Datas. An unknown class name makes the lookups throw
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml;
using Quavito.Hematology.DataBaseService;
using System.Reflection;
using System.Globalization;

namespace Quavito.Hematology.OrmMaping
{
    /// <summary>
    /// 数据库表名和列名,对应类属性
    ///   配置文件字段的key是对象属性名称   
    ///  <Classes>
	///   <Class name="ReagentInfo">
	///		<Table table="ReagentInfo">
	///			<Column name="ReagentDbKey" column="ReagentDbKey" type="Int32" length="4" key="1"/>
	///			<Column name="ReagentLot" column="ReagentLot" type="String"  length="20"/>
	///			<Column name="ReagentBarCode" column="ReagentBarCode"  type="Int32" length="4"/>
	///			<Column name="ReagentType" column="ReagentType"  type="Int32" length="4"/>
	///			<Column name="ReagentName" column="ReagentName"  type="String" length="4"/>
	///			<Column name="ReagentMode" column="ReagentMode"  type="Int32" length="4"/>
	///			<Column name="ExpireDate" column="ExpireDate"  type="DateTime" length="4"/>
	///			<Column name="EffectiveSesssion" column="EffectiveSesssion"   type="Int32" length="4"/>
	///			<Column name="OutageTime" column="OutageTime"   type="DateTime" length="8"/>
	///		</Table>
	///	</Class>
	///</Classes>
    /// </summary>
    public static class OrmMapService
    {
        /// <summary>
        /// Stays null until InitOrmMapDatas runs, and each call replaces it as a whole.
        /// </summary>
        private static OrmMapDatas datas;

        public static OrmMapDatas Datas
        {
            // Returns null before initialisation, so the lookup methods would fail with
            // NullReferenceException if called too early.
            get { return OrmMapService.datas; }
        }

        #region ORM 初始化
        /// <summary>
        /// ORM映射数据初始化,映射数据来自一个xml文件
        /// </summary>
        /// <param name="reader"></param>
        public static void InitOrmMapDatas(System.IO.Stream reader)
        {
            // The new instance is assigned before the XML is parsed, so a second call discards the
            // earlier mappings rather than merging them. A load that fails partway leaves an empty
            // or partly filled map in place.
            datas = new OrmMapDatas();
            XmlDocument docclasses = new XmlDocument();
            docclasses.Load(reader);

            //获得对象映射表
            XmlNode t = docclasses.SelectSingleNode("Classes");
            // If the root element is not named Classes, SelectSingleNode returns null and this
            // line throws NullReferenceException.
            XmlNodeList nodetables = t.SelectNodes("*");

            // Only element children are visited, so an XML comment placed among these children
            // is skipped. The same applies to the loops below.
            foreach (XmlElement classnode in nodetables)
            {

                // The class name becomes the key for every later lookup. A duplicate class name
                // makes the Add below throw ArgumentException.
                string classname = classnode.GetAttribute("name");

                //每个类可能对应几个数据表，针对表操作，生产对象属性和表字段的映射构成联系

                Dictionary<string, Dictionary<string, DBFieldInfo>> FieldToDBField
                    = new Dictionary<string, Dictionary<string, DBFieldInfo>>();
                // The empty dictionaries are registered first and filled later through the same
                // references, so no second registration is needed.
                datas.ClassToFields.Add(classname, FieldToDBField);

                Dictionary<string, DBFieldInfo> relationfields = new Dictionary<string, DBFieldInfo>();
                datas.ClassToRelationFields.Add(classname, relationfields);

                //遍历该类的数据表的描述
                XmlNodeList tablelist = classnode.SelectNodes("*");
                // Every element child of a class counts as a table, whatever the element is named.
                foreach (XmlElement tablenode in tablelist)
                {
                    string tablename = tablenode.GetAttribute("table");
                    Dictionary<string, DBFieldInfo> fieldmap = new Dictionary<string, DBFieldInfo>();
                    // The same table listed twice under one class throws ArgumentException.
                    FieldToDBField.Add(tablename, fieldmap);

                    // Every table element adds one entry to the shared Tables list, across all
                    // classes and without removing duplicates. The root node gets an empty key.
                    RelationTables tableInfo = new RelationTables(tablename, string.Empty);
                    datas.Tables.Add(tableInfo);

                    // The name, relationtable and relationfield attributes are checked
                    // independently, so one Column element can feed more than one map.
                    foreach (XmlElement fieldnode in tablenode.SelectNodes("*"))
                    {
                        //属性所对应的数据表字段
                        if (fieldnode.HasAttribute("name"))
                        {
                            DBFieldInfo dbfield = new DBFieldInfo();
                            dbfield.Column = fieldnode.GetAttribute("column");
                            dbfield.Table = tablename;
                            dbfield.DataType = MapDbType(fieldnode.GetAttribute("type"));
                            // For example, the ReagentLot line in the summary gives
                            // ClassToFields["ReagentInfo"]["ReagentInfo"]["ReagentLot"] with
                            // Column "ReagentLot", Table "ReagentInfo" and DataType String. The
                            // length and key attributes are not read here. An unsupported type
                            // aborts loading through MapDbType.
                            fieldmap.Add(fieldnode.GetAttribute("name"), dbfield);
                        }

                        //表之间的关系
                        if (fieldnode.HasAttribute("relationtable"))
                        {
                            // The relationtable attribute names the related table, and the key
                            // attribute is stored as its join key.
                            RelationTables table = new RelationTables(fieldnode.GetAttribute("relationtable"), fieldnode.GetAttribute("key"));
                            tableInfo.AddNote(table);
                        }

                        //非本对象的属性属性
                        if (fieldnode.HasAttribute("relationfield"))
                        {
                            DBFieldInfo dbfield = new DBFieldInfo();
                            dbfield.Column = fieldnode.GetAttribute("column");
                            dbfield.Table = tablename;
                            dbfield.DataType = MapDbType(fieldnode.GetAttribute("type"));
                            // Relation fields are keyed per class, not per table, so the same
                            // relationfield value in two tables of one class throws
                            // ArgumentException.
                            relationfields.Add(fieldnode.GetAttribute("relationfield"), dbfield);
                        }
                    }
                }
            }
        }


        #endregion ORM 初始化

        #region OR转换
        /// <summary>
        /// 目标字段到orm数据的映射，使用反射为对象属性赋值
        /// </summary>
        /// <param name="type"></param>
        /// <param name="className"></param>
        /// <param name="data"></param>
        /// <param name="row"></param>
        public static bool SetObjectValues(Type type, string className, object data, DataRow row)
        {
            if (null == type)
            {
                throw new ArgumentNullException("type");
            }
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            PropertyInfo p;
            object v;
            // Walks every table mapped for the class, so the row must contain the columns of all
            // of those tables. Otherwise the row indexer throws ArgumentException.
            foreach (KeyValuePair<string, Dictionary<string, DBFieldInfo>> cpair in Datas.ClassToFields[className])//类，key是类映射的数据库表，value是映射关系
            {
                //取某张表的数据集，与类对象进行映射
                foreach (KeyValuePair<string, DBFieldInfo> pair in cpair.Value)
                {
                    // GetProperty returns null when no public property has that name, and SetValue
                    // then throws NullReferenceException.
                    p = type.GetProperty(pair.Key);
                    // DBNull becomes null, and any other value is assigned as is with no
                    // conversion, so the column's runtime type must fit the property type.
                    v = row[pair.Value.Column] == DBNull.Value ? null : row[pair.Value.Column];
                    p.SetValue(data, v, null);
                }
            }
            // Always returns true once the loop finishes, so failures show up only as exceptions.
            return true;
        }
        
        /// <summary>
        /// 取要更新的参数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dbfields"></param>
        /// <param name="data"></param>
        public static Dictionary<string, DbParameter> GetUpdateParams(Type type,
                                                                Dictionary<string, DBFieldInfo> dbfields,
                                                                object data)
        {
            if (null == type)
            {
                throw new ArgumentNullException("type");
            }
            if (dbfields == null)
            {
                throw new ArgumentNullException("dbfields");
            }
            Dictionary<string, DbParameter> paras = new Dictionary<string, DbParameter>();
            foreach (KeyValuePair<string, DBFieldInfo> pair in dbfields)
            {
                PropertyInfo p = type.GetProperty(pair.Key);
                // The parameter name is the column with "@" in front, for example ReagentLot
                // becomes "@ReagentLot", and the value is read from the object's property.
                DbParameter dp = DataAccess.CreateParameter("@" + pair.Value.Column, pair.Value.DataType, p.GetValue(data, null));
                // The result is keyed by the bare column name. Two properties mapped to one column
                // would throw on Add.
                paras.Add(pair.Value.Column, dp);
            }
            return paras;
        }

        /// <summary>
        /// 取要插入的参数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dbfields"></param>
        /// <param name="data"></param>
        public static Dictionary<string, DbParameter> GetInsertParams(Type type,
                                                                Dictionary<string, DBFieldInfo> dbfields,
                                                                object data)
        {
            if (null == type)
            {
                throw new ArgumentNullException("type");
            }
            if (dbfields == null)
            {
                throw new ArgumentNullException("dbfields");
            }
            Dictionary<string, DbParameter> paras = new Dictionary<string, DbParameter>();
            foreach (KeyValuePair<string, DBFieldInfo> pair in dbfields)
            {
                PropertyInfo p = type.GetProperty(pair.Key);
                // Builds parameters the same way as GetUpdateParams: one per mapped property,
                // named "@" plus the column.
                DbParameter dp = DataAccess.CreateParameter("@" + pair.Value.Column, pair.Value.DataType, p.GetValue(data, null));
                paras.Add(pair.Value.Column, dp);
            }
            return paras;
        }

        
        /// <summary>
        /// 取指定类数据表字段映射
        /// </summary>
        /// <param name="className"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static Dictionary<string, DBFieldInfo> GetPropertyMapInfo(string className, string tableName)
        {
            // Returns the stored inner dictionary itself, so changes made by the caller alter the
            // shared mapping. Throws KeyNotFoundException for an unknown class or table.
            return Datas.ClassToFields[className][tableName];
        }

        /// <summary>
        /// 取表名和对象属性的字段映射
        /// </summary>
        /// <param name="className"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static DBFieldInfo GetDBfieldInfo(string className, string propertyName)
        {
            DBFieldInfo v = null;
            Dictionary<string, Dictionary<string, DBFieldInfo>> a = Datas.ClassToFields[className];
            // The loop does not stop at the first match, so a property mapped in several tables
            // resolves to the last one enumerated. The result is null when no table maps it.
            foreach (KeyValuePair<string, Dictionary<string, DBFieldInfo>> p in a)
            {
                if (p.Value.ContainsKey(propertyName))
                {
                    v = p.Value[propertyName];
                }
            }
            return v;
        }

        /// <summary>
        /// 数据库一张表的字段映射到对象属性，取对象
        /// </summary>
        /// <param name="className"></param>
        /// <param name="relationName"></param>
        /// <returns></returns>
        public static DBFieldInfo GetDBRelationfieldInfo(string className, string relationName)
        {
            DBFieldInfo v = null;
            Dictionary<string, DBFieldInfo> a = Datas.ClassToRelationFields[className];
            // An absent relation name gives null, but an unknown class still throws at the indexer
            // above.
            if (a.ContainsKey(relationName))
            {
                v = a[relationName];
            }
            return v;
        }

        /// <summary>
        /// 取某个类的映射数据表
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public static List<string> GetDBTables(string className)
        {
            List<string> rest = new List<string>();
            Dictionary<string, Dictionary<string, DBFieldInfo>> m_dbMap = Datas.ClassToFields[className];
            // Table names come back in the dictionary's enumeration order.
            foreach (var pair in m_dbMap)
            {
                rest.Add(pair.Key);
            }
            return rest;
        }
        #endregion OR转换


        /// <summary>
        /// 数据库数据类型映射，配置文件内部数据类型和数据库数据类型映射
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static DbType MapDbType(string t)
        {
            // The invariant upper-casing makes "String", "string" and "STRING" equivalent
            // regardless of the current culture. A null type string throws NullReferenceException
            // here.
            t = t.ToUpper(CultureInfo.InvariantCulture);
            // Each case below overwrites this value and the default case throws, so Int32 is
            // returned only when the INT32 case matches.
            DbType rest = DbType.Int32;
            switch (t)
            {
                case "BOOL":
                    rest = DbType.Boolean;
                    break;
                case "INT32":
                    rest = DbType.Int32;
                    break;
                case "STRING":
                    rest = DbType.String;
                    break;
                case "INT64":
                    rest = DbType.Int64;
                    break;
                // Both spellings map to UInt64.
                case "UNIT64":
                case "UINT64":
                    rest = DbType.UInt64;
                    break;
                case "UINT32":
                    rest = DbType.UInt32;
                    break;
                case "DOUBLE":
                    rest = DbType.Double;
                    break;
                case "DATETIME":
                    rest = DbType.DateTime;
                    break;
                case "BYTE":
                    rest = DbType.Byte;
                    break;
                default:
                    // The message has no separator, so type="Float" produces "MapDbTypeFLOAT".
                    // When reached from InitOrmMapDatas, this stops loading at that column.
                    throw new NotImplementedException("MapDbType" + t);
            }
            return rest;
        }

    }

    /// <summary>
    /// 映射数据内部结构定义
    /// </summary>
    public class OrmMapDatas
    {
        /// <summary>
        /// 列,字段间映射 <实体类型key，实体类属性和数据表字段映射关系>
        /// </summary>
        internal Dictionary<string, Dictionary<string, Dictionary<string, DBFieldInfo>>> ClassToFields { get; set; }

        /// <summary>
        /// 列,字段间映射 <实体类型key，实体类属性和数据表字段映射关系>
        /// </summary>
        internal Dictionary<string, Dictionary<string, DBFieldInfo>> ClassToRelationFields { get; set; }

        /// <summary>
        /// 全部的表
        /// </summary>
        internal List<RelationTables> Tables { get; set; }

        internal OrmMapDatas()
        {
            // All three collections start empty, so a Classes element with no children leaves
            // every map empty rather than null.
            Tables = new List<RelationTables>();
            ClassToFields = new Dictionary<string, Dictionary<string, Dictionary<string, DBFieldInfo>>>();
            ClassToRelationFields = new Dictionary<string, Dictionary<string, DBFieldInfo>>();
        }
    }

    /// <summary>
    /// 表之间的1对1，1对多
    ///  {
    ///    表名，表1对关系表名，表1对关系表的key列}
    /// </summary>
    class RelationTables
    {
        /// <summary>
        /// The name parameter is the table name and k is its key column. Relations are added later
        /// through AddNote.
        /// </summary>
        public RelationTables(string name, string k)
        {
            rootTable = name;
            key = k;
            TableNotes = null;
        }

        string rootTable;
        string key;

        /// <summary>
        /// Stays null until the first AddNote, so readers must check for null before enumerating.
        /// </summary>
        public List<RelationTables> TableNotes { get; set; }

        /// <summary>
        /// 添加关系
        /// </summary>
        /// <param name="table"></param>
        public void AddNote(RelationTables table)
        {
            // The list is created lazily on the first relation, which keeps tables without
            // relations at null.
            if (TableNotes == null)
            {
                TableNotes = new List<RelationTables>();
            }
            TableNotes.Add(table);
        }
    }
}
