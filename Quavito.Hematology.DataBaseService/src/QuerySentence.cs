/*
 * Builds a parameterized SELECT statement piece by piece and renders it through FullQueryString.
 * Callers set Select and From and add conditions with AddCondition; each call appends text to
 * Where and returns a DbParameter that the caller must attach to its command. They then add sort,
 * group and paging clauses and read FullQueryString. ColumnFields counts how often each column has
 * been used in Where, so repeated columns get distinct parameter names. Clone and the copy
 * constructor give an independent copy of all builders and counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Globalization;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// 针对数据表进行查询的语句
    /// </summary>
    public class QuerySentence : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the QuerySentence class.
        /// </summary>
        /// <param name="sel">select字段</param>
        /// <param name="table">表名</param>
        public QuerySentence(string sel, string table)
        {
            Select = sel;
            From = table;

            // Every constructor creates empty builders and lists, so the other members never meet
            // a null Where, Orderby, Groupby, QueryCount or OffsetCount.
            Where = new StringBuilder(string.Empty);
            Orderby = new StringBuilder(string.Empty);
            Groupby = new List<string>();
            QueryCount = new StringBuilder(string.Empty);
            OffsetCount = new StringBuilder(string.Empty);
            ColumnFields = new Dictionary<string, int>();
        }

        /// <summary>Initializes a new instance of the QuerySentence class.
        /// 
        /// </summary>
        public QuerySentence()
        {
            Where = new StringBuilder(string.Empty);
            Orderby = new StringBuilder(string.Empty);
            Groupby = new List<string>();
            QueryCount = new StringBuilder(string.Empty);
            OffsetCount = new StringBuilder(string.Empty);
            ColumnFields = new Dictionary<string, int>();
        }

        /// <summary>
        /// Initializes a new instance of the QuerySentence class.
        /// </summary>
        /// <param name="sel">select字段</param>
        /// <param name="table">表名</param>
        /// <param name="columnFields">相同column检索的次数</param>
        public QuerySentence(string sel, string table, Dictionary<string, int> columnFields)
        {
            Select = sel;
            From = table;

            Where = new StringBuilder(string.Empty);
            Orderby = new StringBuilder(string.Empty);
            Groupby = new List<string>();
            QueryCount = new StringBuilder(string.Empty);
            OffsetCount = new StringBuilder(string.Empty);
            // The dictionary is kept by reference, not copied, so AddCondition updates the
            // caller's counts; a null dictionary makes AddCondition throw a
            // NullReferenceException.
            ColumnFields = columnFields;
        }

        /// <summary>
        /// Initializes a new instance of the QuerySentence class.
        /// </summary>
        /// <param name="columnFields">相同column检索的次数</param>
        public QuerySentence(Dictionary<string, int> columnFields)
        {
            Where = new StringBuilder(string.Empty);
            Orderby = new StringBuilder(string.Empty);
            Groupby = new List<string>();
            QueryCount = new StringBuilder(string.Empty);
            OffsetCount = new StringBuilder(string.Empty);
            ColumnFields = columnFields;
        }

        /// <summary>
        /// Initializes a new instance of the QuerySentence class.
        /// </summary>
        /// <param name="src">源QuerySentence</param>
        /// <exception cref="ArgumentNullException">src is null</exception>
        public QuerySentence(QuerySentence src)
        {
            // The builders are rebuilt from their text and the list and dictionary are copied, so
            // later edits to the copy never reach src. A null src.ColumnFields yields an empty
            // dictionary.
            if (src == null)
                throw new ArgumentNullException("src");

            Select = src.Select;
            From = src.From;

            Where = new StringBuilder(src.Where.ToString());
            Orderby = new StringBuilder(src.Orderby.ToString());
            Groupby = new List<string>();
            Groupby.AddRange(src.Groupby);
            QueryCount = new StringBuilder(src.QueryCount.ToString());
            OffsetCount = new StringBuilder(src.OffsetCount.ToString());

            ColumnFields = new Dictionary<string, int>();
            if (src.ColumnFields != null)
            {
                foreach (KeyValuePair<string, int> item in src.ColumnFields)
                {
                    ColumnFields.Add(item.Key, item.Value);
                }
            }
        }
              
        /// <summary>
        /// Gets or sets Select 语句
        /// </summary>
        public string Select { get; set; }

        /// <summary>
        /// Gets or sets 表名
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Gets or sets Where 语句，不包括括号
        /// </summary>
        public StringBuilder Where { get; set; }

        /// <summary>
        /// Gets or sets Order by 语句
        /// </summary>
        public StringBuilder Orderby { get; set; }

        /// <summary>
        /// Gets Group by语句
        /// </summary>
        public List<string> Groupby { get; private set; }

        /// <summary>
        /// Gets  Count 语句
        /// </summary>
        public StringBuilder QueryCount { get; private set; }

        /// <summary>
        /// Gets  OffsetCount 语句
        /// </summary>
        public StringBuilder OffsetCount { get; private set; }

        /// <summary>
        /// Gets or sets where条件中相同column检索的次数
        /// </summary>
        public Dictionary<string, int> ColumnFields { get; private set; }

        /// <summary>
        /// Gets query語句
        /// </summary>
        public string FullQueryString
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // build query语句
                sb.Append("Select ");
                sb.Append(Select);

                // Group fields follow the selected columns. The comma is skipped only before the
                // first group field, and only when Select is null or empty; for example, an empty
                // Select with groups g and h gives g,h.
                for (int i = 0; i < Groupby.Count; i++)
                {
                    if (!string.IsNullOrEmpty(Select) || (i != 0))
                    {
                        sb.Append(",");
                    }

                    sb.Append(Groupby[i]);
                }

                // Each group field also gets a count column; for example, Select a, group g and
                // From T render Select a,g,count(g) From T Group By g.
                for (int i = 0; i < Groupby.Count; i++)
                {
                    sb.Append(",");
                    sb.Append("count(" + Groupby[i] + ")");
                }

                sb.Append(" From ");
                sb.Append(From);

                // A length above one is the test for a present clause, so a one-character Where is
                // dropped. Where holds neither the keyword nor surrounding brackets.
                if (Where.Length > 1) // build where 语句
                {
                    sb.Append(" Where ");
                    sb.Append(Where);
                }

                if (Groupby.Count > 0)
                {
                    sb.Append(" Group By ");

                    for (int i = 0; i < Groupby.Count; i++)
                    {
                        sb.Append(Groupby[i]);
                        if (i != (Groupby.Count - 1))
                        {
                            sb.Append(",");
                        }
                    }
                }

                if (Orderby.Length > 1) // 排序语句
                {
                    sb.Append(" Order By ");
                    sb.Append(Orderby);
                }

                // AddQueryCount pads the number with spaces, so any value it sets passes this
                // test; AddQueryCount(10, 20) renders " Limit  10  offset  20 ".
                if (QueryCount.Length > 1) // 分页
                {
                    sb.Append(" Limit ");
                    sb.Append(QueryCount);
                }

                // An offset is written only together with a limit; an offset set without a limit
                // is dropped.
                if (QueryCount.Length > 1 && OffsetCount.Length > 1) // 分页
                {
                    sb.Append(" offset ");
                    sb.Append(OffsetCount);
                }

                return sb.ToString();
            }
        }
        
        /// <summary>
        /// Clone 另一个实例
        /// </summary>
        /// <returns>新实例</returns>
        public object Clone()
        {
            // Returns a copy made by the copy constructor, so the clone shares no builder, list or
            // dictionary with this instance.
            return new QuerySentence(this);
        }

        /// <summary>
        /// 令where条件并集一个过滤条件
        /// </summary>
        /// <param name="logic">和上一个条件之间的逻辑操作</param>
        /// <param name="op">比较条件</param>
        /// <param name="info">字段信息</param>
        /// <param name="data">参数值</param>
        /// <returns>SQL parameter</returns>
        /// <exception cref="ArgumentNullException">info is null</exception>
        public DbParameter AddCondition(LogicOptType logic, DBCompareOpt op, DBFieldInfo info, object data)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // Converted before the Where check, so an invalid logic value throws even when it
            // would not be written; the first condition never gets a leading And or Or.
            string compOpt = LogicOptToString(logic);

            if (Where.Length > 0)
            {
                Where.Append(compOpt);
            }

            string filed = info.FullField;
            string strSuffix = string.Empty;

            // Parameter names are made unique per column: the first use of column Age yields @Age,
            // the second @Age2 and the third @Age3. Counts are keyed by info.Column, not by
            // info.FullField, so fields that share a Column value share one counter.
            if (ColumnFields.ContainsKey(info.Column))
            {
                int suffix = ColumnFields[info.Column] + 1;
                strSuffix = suffix.ToString(CultureInfo.InvariantCulture);
                ColumnFields[info.Column] = suffix;
            }
            else
            {
                ColumnFields.Add(info.Column, 1);
            }

            // Example: FullField T.Age with Equal on the second use of Age appends T.Age = @Age2,
            // and the returned parameter carries the same name so the two match.
            Where.Append(filed + CompareToString(op) + "@" + info.Column + strSuffix);
            if (op == DBCompareOpt.Like)
            {
                // LIKE conditions declare / as the escape character, so a literal %, _ or / in the
                // data has to be preceded by / to match itself.
                Where.Append(" escape '/' ");
            }

            // Built through DataAccess.CreateParameter, so InitProvider must have run, and date
            // values are converted to text there.
            return DataAccess.CreateParameter("@" + info.Column + strSuffix, info.DataType, data);
        }

        /// <summary>
        /// 针对sql query语句，令where条件并集一个过滤条件，将给定QuerySentence的where条件作为过滤条件加入当前条件
        /// </summary>
        /// <param name="logic">和上一个条件之间的逻辑操作</param>
        /// <param name="stce">所做的SELECT QuerySentence条件语句中where条件</param>
        public void AddCondition(LogicOptType logic, QuerySentence stce)
        {
            if (stce == null)
                throw new ArgumentNullException("stce");

            string compOpt = LogicOptToString(logic);
            // The operator is written only when both sides already hold text, so combining with an
            // empty stce, or into an empty Where, adds no dangling And or Or.
            if (Where.Length > 0 && stce.Where.Length > 0)
            {
                Where.Append(compOpt); 
            }

            if (stce.Where.Length > 0)
            {
                // The other statement's conditions are bracketed to keep their And/Or grouping.
                // Only the text is copied, so the parameters created for stce still have to be
                // added to the command by the caller, and stce's ColumnFields counts are not
                // merged into these.
                Where.Append("(" + stce.Where + ")");
            }
        }

        /// <summary>
        ///  加入排序条件
        /// </summary>
        /// <param name="field">数据库字段(表指定table.field, 如果不指定table，则从当前表中查询)</param>
        /// <param name="order">排序方式:升序、降序</param>
        public void AddSortOrder(string field, DBSortOrder order)
        {
            // Each later sort term is preceded by a comma; for example, AddSortOrder("a", Asc)
            // followed by AddSortOrder("b", Des) gives a Asc , b Desc .
            if (Orderby.Length > 1)
            {
                Orderby.Append(", ");
            }

            Orderby.Append(field + OrderToString(order));
        }

        /// <summary>
        /// 加入group by字段.
        /// </summary>
        /// <param name="field">Group by的字段</param>
        public void AddGroupField(string field)
        {
            // There is no duplicate check: adding the same field twice repeats it in the select
            // list, the count columns and Group By.
            Groupby.Add(field);
        }

        /// <summary>
        /// 增加查询数量
        /// </summary>
        /// <param name="count">Count数量</param>
        public void AddQueryCount(int count)
        {
            // Replaces rather than adds: any earlier limit is cleared first, and the offset is
            // left as it was.
            QueryCount.Clear();
            QueryCount.AppendFormat(" {0} ", count);
        }

        /// <summary>
        /// 增加查询数量
        /// </summary>
        /// <param name="count">Count数量</param>
        /// <param name="offset">偏移量</param>
        public void AddQueryCount(int count, int offset)
        {
            QueryCount.Clear();
            QueryCount.AppendFormat(" {0} ", count);
            OffsetCount.Clear();
            OffsetCount.AppendFormat(" {0} ", offset);
        }

        /// <summary>
        /// 清除绑定条件
        /// </summary>
        public void Clear()
        {
            // Groupby, QueryCount and OffsetCount keep their contents, so grouping and paging
            // survive a Clear.
            Select = string.Empty;
            From = string.Empty;
            Where = new StringBuilder(string.Empty);
            Orderby = new StringBuilder(string.Empty);
            ColumnFields = new Dictionary<string, int>();
        }

        /// <summary>
        /// 将排序枚举转换成字符串
        /// </summary>
        /// <param name="order">数据排序模式:不进行排序，升序Asc，降序Dsc</param>
        /// <exception cref="ArgumentException">Invalid DBSortOrder order</exception>
        /// <returns>排序语句</returns>
        private static string OrderToString(DBSortOrder order)
        {
            string result = string.Empty;
            // Only Asc and Des are accepted; any other value throws ArgumentException.
            switch (order)
            {
                case DBSortOrder.Asc:
                    result = " Asc ";
                    break;
                case DBSortOrder.Des:
                    result = " Desc ";
                    break;
                default:
                    throw new ArgumentException("DBSortOrder order");
            }

            return result;
        }

        /// <summary>
        /// 逻辑操作枚举类型转化成字符串
        /// </summary>
        /// <param name="logic">逻辑操作类型(or,and)</param>
        /// <returns>相应的SQL语句符号(or,and)</returns>
        /// <exception cref="ArgumentException">Invalid LogicOptType logic</exception>
        private static string LogicOptToString(LogicOptType logic)
        {
            string result = string.Empty;
            switch (logic)
            {
                case LogicOptType.And:
                    result = " And ";
                    break;
                case LogicOptType.Or:
                    result = " Or ";
                    break;
                default:
                    throw new ArgumentException("LogicOptType logic");
            }

            return result;
        }

        /// <summary>
        /// 比较条件志数转换成字符串
        /// </summary>
        /// <param name="opt">比较符号</param>
        /// <exception cref="ArgumentException">Invalid DBCompareOpt opt</exception>
        /// <returns>比较符号字符串</returns>
        private static string CompareToString(DBCompareOpt opt)
        {
            string result = string.Empty;
            // Each operator is padded with spaces so it can sit between the field and the
            // parameter name without extra separators; unlisted values throw ArgumentException.
            switch (opt)
            {
                case DBCompareOpt.BiggerOrEqual:
                    result = " >= ";
                    break;
                case DBCompareOpt.BiggerThan:
                    result = " > ";
                    break;
                case DBCompareOpt.Equal:
                    result = " = ";
                    break;
                case DBCompareOpt.LessOrEqual:
                    result = " <= ";
                    break;
                case DBCompareOpt.LessThan:
                    result = " < ";
                    break;
                case DBCompareOpt.Like:
                    result = " like ";
                    break;
                case DBCompareOpt.NotEqual:
                    result = " <> ";
                    break;
                default:
                    throw new ArgumentException("DBCompareOpt opt");
            }

            return result;
        }
    }
}
