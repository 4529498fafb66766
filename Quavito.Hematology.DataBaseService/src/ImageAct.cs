/*
 * Snapshot of one write (type, table, column parameters, condition and parameter values), queued
 * by DbImage and replayed on the image by CompleteActs.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Quavito.Hematology.DataBaseService
{
    internal class ImageAct
    {
        /// <summary>
        /// Clones the condition and copies the entries into new containers, so later changes to the
        /// caller's collections don't reach the queued act. A null dic leaves Dic null; null values
        /// give an empty Data.
        /// </summary>
        public ImageAct(ActType t, Dictionary<string, DbParameter> dic, QuerySentence stce, string tableName, params DbParameter[] values)
        {
            this.Type = t;
            this.Condition = (stce == null) ? null : ((QuerySentence) stce.Clone());
            this.Table = tableName;
            if (dic != null)
            {
                this.Dic = new Dictionary<string, DbParameter>();
                foreach (KeyValuePair<string, DbParameter> i in dic)
                {
                    this.Dic.Add(i.Key, i.Value);
                }
            }
            this.Data = new List<DbParameter>();
            if (values != null)
            {
                this.Data.AddRange(values);
            }
        }

        public ActType Type { get; private set; }
        public Dictionary<string, DbParameter> Dic { get; private set; }
        public QuerySentence Condition { get; private set; }
        public string Table { get; private set; }
        public List<DbParameter> Data { get; private set; }
    }
}
