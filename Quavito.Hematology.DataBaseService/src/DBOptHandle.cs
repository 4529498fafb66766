/*
 * Per-operation handle carrying the transaction, the LoadMonitor and a stopwatch started at
 * construction, plus, when created with hasImage true, a list of ImageAct records describing the
 * changes made through it; FinishedTime reports the elapsed milliseconds since the handle was
 * made.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using Quavito.Hematology.Logger;
using System.Diagnostics;

namespace Quavito.Hematology.DataBaseService
{
    public class DBOptHandle
    {
        #region Init

        private Stopwatch watch;
        private List<ImageAct> imageLst;
        private bool hasImage;
        internal DBOptHandle(DbTransaction trans, bool hasImage, LoadMonitor loadMonitor)
        {
            Trans = trans;
            watch = new Stopwatch();
            watch.Start();
            imageLst = null;
            this.hasImage = hasImage;
            this.LoadMonitor = loadMonitor;
        }

        #endregion

        #region Property

        internal DbTransaction Trans { get; private set; }

        internal LoadMonitor LoadMonitor { get; private set; }

        /// <summary>
        /// Creates an empty list on first read even when hasImage is false.
        /// </summary>
        internal List<ImageAct> ImageActLst
        {
            get
            {
                if (imageLst == null)
                {
                    imageLst = new List<ImageAct>();
                }
                return imageLst;
            }
        }

        #endregion

        #region Function

        /// <summary>
        /// Does nothing unless the handle was created with hasImage, so image actions are collected
        /// only for such handles.
        /// </summary>
        internal void AddImageAct(ActType t, Dictionary<string, DbParameter> dic, QuerySentence condition,
            string tableName, params DbParameter[] values)
        {
            if (hasImage)
            {
                if (imageLst == null)
                {
                    imageLst = new List<ImageAct>();
                }
                imageLst.Add(new ImageAct(t, dic, condition, tableName, values));
            }
        }

        /// <summary>
        /// must call the function right after the db opt function
        /// </summary>
        public long FinishedTime()
        {
            // Stop keeps the elapsed time, so later calls return the same value.
            watch.Stop();
            return watch.ElapsedMilliseconds;
        }

        #endregion
    }
}
