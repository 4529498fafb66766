/*
 * Carries a requested block of rows and columns to handlers and collects the ParamKey-keyed
 * results they add to Results. HistoryTrendCtrl reads those results back after raising the event.
 * The range values are fixed at construction, and the Results dictionary reference can't be
 * replaced, though its contents can be changed. A CancelPrintProcess flag is settable by handlers.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CustomControls;

namespace LabXpertDmuClient
{
    #region 相关参数快速操作结果获取
    /// <summary>
    /// 快捷操作参数结果获取
    /// </summary>
    public class ResultCompareDataNeededEventArgs : EventArgs
    {
        private int rowStartIndex;
        private int rowEndIndex;
        private int columnStartIndex;
        private int columnEndIndex;
        /// <summary>
        /// The initializer is overwritten by the constructor, so a null argument leaves Results
        /// null.
        /// </summary>
        private Dictionary<ParamKey, OneParamResult> testResults = new Dictionary<ParamKey, OneParamResult>();

        /// <summary>
        /// Handlers can set this; nothing in HistoryTrendCtrl reads it.
        /// </summary>
        private bool cancelPrintProcess;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rowStart">起始行</param>
        /// <param name="rowEnd">结束行</param>
        /// <param name="columnStart">起始列</param>
        /// <param name="columnEnd">结束列</param>
        /// <param name="result">参数结果</param>
        public ResultCompareDataNeededEventArgs(int rowStart, int rowEnd, int columnStart, int columnEnd, 
            Dictionary<ParamKey, OneParamResult> result)
        {
            this.rowStartIndex = rowStart;
            this.rowEndIndex = rowEnd;
            this.columnStartIndex = columnStart;
            this.columnEndIndex = columnEnd;
            // Stored by reference, so the caller that passed the dictionary sees every entry the
            // handlers add.
            this.testResults = result;
        }
        /// <summary>
        /// 起始行
        /// </summary>
        public int RowStartIndex
        {
            get { return rowStartIndex; }
        }

        /// <summary>
        /// 结束行
        /// </summary>
        public int RowEndIndex
        {
            get { return rowEndIndex; }
        }

        /// <summary>
        /// 起始列
        /// </summary>
        public int ColumnStartIndex
        {
            get { return columnStartIndex; }
        }

        /// <summary>
        /// 结束列
        /// </summary>
        public int ColumnEndIndex
        {
            get { return columnEndIndex; }
        }

        /// <summary>
        /// 是否取消打印过程
        /// </summary>
        public bool CancelPrintProcess
        {
            get { return cancelPrintProcess; }
            set { cancelPrintProcess = value; }
        }

        /// <summary>
        /// 参数结果
        /// </summary>
        public Dictionary<ParamKey, OneParamResult> Results
        {
            get { return testResults; }
        }
    }
    #endregion
}
