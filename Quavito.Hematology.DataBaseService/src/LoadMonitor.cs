/*
 * Tracks which database connections are open at once, keyed by connection, recording for each the
 * creating call stack, start time, thread and the command texts run on it. LoadMonitor.Add
 * registers a connection and writes all tracked entries to the trace log when connections pile up;
 * the command overload appends texts and Remove drops the entry. Every access to the map happens
 * under a lock on the monitor.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.DataBaseService
{
    public class LoadData
    {
        #region Init

        private StackTrace st;
        private string startInfo;
        private List<string> dbCmds;
        private DBOptType type;

        /// <summary>
        /// Captures the start time to the millisecond and the managed thread id when the entry is
        /// created, which is when its connection is registered.
        /// </summary>
        public LoadData(StackTrace s, DBOptType t)
        {
            st = s;
            dbCmds = new List<string>();
            type = t;
            startInfo = DateTime.Now.ToString("HH:mm:ss:fff") + "," + Thread.CurrentThread.ManagedThreadId.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
        #region Property
        public List<string> DbCmds
        {
            get
            {
                return dbCmds;
            }
        }
        #endregion
        #region Function
        public string ExportData()
        {
            StringBuilder sb = new StringBuilder();
            // Frame 0 is the LoadMonitor.Add that built the trace, so frame 2 is the method two
            // calls above it; shorter traces leave the name out.
            if (st.FrameCount > 2)
            {
                sb.AppendLine("Type = " + type.ToString() + " " + st.GetFrame(2).GetMethod().Name + " " + startInfo);
            }
            else
            {
                sb.AppendLine("Type = " + type.ToString() + " " + startInfo);
            }
            foreach (string s in dbCmds)
            {
                sb.AppendLine(s);
            }
            return sb.ToString();
        }
        #endregion
    }
    public class LoadMonitor
    {
        #region Init

        private Dictionary<DbConnection, LoadData> monitorData;
        internal LoadMonitor()
        {
            monitorData = new Dictionary<DbConnection, LoadData>();
            // By default three simultaneous connections trigger a dump.
            ExportThreshold = 3;
            Enable = true;
        }

        #endregion
        #region Property
        public int ExportThreshold
        {
            get;
            set;
        }
        public bool Enable
        {
            get;
            set;
        }
        #endregion
        #region Function

        public void Add(DbConnection conn, DBOptType type)
        {
            // When disabled, Add records nothing, while Remove and TraceLoadInfo still run.
            if (!Enable)
            {
                return;
            }
            if (conn == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("LoadMonitor Add null.");
                return;
            }
            lock (this)
            {
                // Registering a connection twice keeps the first entry and only logs.
                if (!monitorData.ContainsKey(conn))
                {
                    monitorData.Add(conn, new LoadData(new StackTrace(), type));
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("LoadMonitor Add error?");
                }
                // && binds tighter than ||, so this reads (write type and at least two
                // connections) or at least ExportThreshold connections: one open reader plus a new
                // writer dumps at two, three readers dump at the third. Each further Add while
                // above the limit dumps again.
                if ((type == DBOptType.OnlyWrite || type == DBOptType.ReadAndWirte) && monitorData.Count >= 2
                    || monitorData.Count >= ExportThreshold)
                {
                    ImplTraceLoadInfo();
                }
            }
        }
        public void Add(DbConnection conn, string cmd)
        {
            if (!Enable)
            {
                return;
            }
            if (conn == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("LoadMonitor Add null.");
                return;
            }
            lock (this)
            {
                // A command for an unregistered connection creates an entry of type None so the
                // text is still kept.
                if (!monitorData.ContainsKey(conn))
                {
                    GenericLogger<TraceLogger>.RecordInfo("Add(DbConnection conn, DbCommand cmd) error?");
                    monitorData.Add(conn, new LoadData(new StackTrace(), DBOptType.None));
                }
                monitorData[conn].DbCmds.Add(cmd);
            }
        }
        public void Remove(DbConnection conn)
        {
            if (conn == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("LoadMonitor Remove null.");
                return;
            }
            lock (this)
            {
                monitorData.Remove(conn);
            }
        }
        public void TraceLoadInfo() 
        {
            lock (this)
            {
                ImplTraceLoadInfo();
            }
        }

        #endregion

        #region Function - Interanl

        /// <summary>
        /// Callers must hold the lock; entries are numbered from 1 in dictionary order and written
        /// as one trace record.
        /// </summary>
        private void ImplTraceLoadInfo()
        {
            int i = 1;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            foreach (KeyValuePair<DbConnection, LoadData> item in monitorData)
            {
                sb.AppendLine(string.Format("Connect {0}:{1}", i++, item.Value.ExportData()));
            }
            GenericLogger<TraceLogger>.RecordInfo(sb.ToString());
        }
        #endregion

    }
}
