/*
 * Gives a virtual-mode trend grid its data on demand. Whenever the base class asks for a block of
 * rows and columns, ObtainReqData raises ResultCompareDataNeeded with that range and an empty
 * ParamKey-keyed dictionary. It then copies whatever the handlers put into it into the
 * object-keyed dictionary the base expects. Display text for a key is the ParamKey's name, and
 * subscriptions go through a lock-free compare-and-swap loop on the private delegate field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;


namespace LabXpertDmuClient
{
    /// <summary>
    /// 历史趋势选择界面表格控件。
    /// </summary>
    public class HistoryTrendCtrl : VirtualModeResultTrendCtrl2D
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public HistoryTrendCtrl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing delegate for ResultCompareDataNeeded; it is only changed through the accessors
        /// below and is read once into a local before it is invoked.
        /// </summary>
        private EventHandler<ResultCompareDataNeededEventArgs> itemNameEvent;

        /// <summary>
        /// 获取历史趋势数据时发生
        /// </summary>
        public event EventHandler<ResultCompareDataNeededEventArgs> ResultCompareDataNeeded
        {
            // Reads the current list, builds the combined delegate and installs it only if the
            // field still holds what was read; otherwise it retries with the newer value, so
            // concurrent subscriptions are not lost.
            add
            {
                EventHandler<ResultCompareDataNeededEventArgs> delegates = itemNameEvent;
                EventHandler<ResultCompareDataNeededEventArgs> deleg;
                do
                {
                    deleg = delegates;
                    EventHandler<ResultCompareDataNeededEventArgs> local = (EventHandler<ResultCompareDataNeededEventArgs>)Delegate.Combine(deleg, value);
                    delegates = System.Threading.Interlocked.CompareExchange(ref itemNameEvent, local, deleg);
                } while (delegates != deleg);
            }
            // Same loop as add, using Delegate.Remove; removing a handler that isn't subscribed
            // leaves the list as it was.
            remove
            {
                EventHandler<ResultCompareDataNeededEventArgs> delegates = itemNameEvent;
                EventHandler<ResultCompareDataNeededEventArgs> deleg;
                do
                {
                    deleg = delegates;
                    EventHandler<ResultCompareDataNeededEventArgs> local = (EventHandler<ResultCompareDataNeededEventArgs>)Delegate.Remove(deleg, value);
                    delegates = System.Threading.Interlocked.CompareExchange(ref itemNameEvent, local, deleg);
                } while (delegates != deleg);
            }
        }

        /// <summary>
        /// 虚表模式获取历史趋势数据接口
        /// </summary>
        /// <param name="reqRowStartIndex">开始请求的行数</param>
        /// <param name="reqRowEndIndex">结束请求的行数</param>
        /// <param name="reqColumnStartIndex">开始请求列数</param>
        /// <param name="reqColumnEndIndex">结束请求列数</param>
        /// <returns>返回历史趋势数据</returns>
        protected override Dictionary<object, OneParamResult> ObtainReqData(
            int reqRowStartIndex, int reqRowEndIndex,
            int reqColumnStartIndex, int reqColumnEndIndex)
        {
            // With no subscribers, this empty dictionary is returned and the requested range gets
            // no data.
            Dictionary<object, OneParamResult> comResults = new Dictionary<object, OneParamResult>();
            // Copied to a local so an unsubscribe between the null check and the call can't leave
            // a null delegate to invoke.
            EventHandler<ResultCompareDataNeededEventArgs> resultCompareDataNeeded = itemNameEvent;
            if (resultCompareDataNeeded != null)
            {
                // Each request gets a fresh dictionary, so results never carry over from an
                // earlier range.
                ResultCompareDataNeededEventArgs args =
                    new ResultCompareDataNeededEventArgs(reqRowStartIndex,
                    reqRowEndIndex, reqColumnStartIndex, reqColumnEndIndex, new Dictionary<ParamKey, OneParamResult>());
                resultCompareDataNeeded(this, args);

                foreach (KeyValuePair<ParamKey, OneParamResult> kvp in args.Results)
                {
                    // Keys are unique by ParamKey equality already, and the object-keyed
                    // dictionary uses the same Equals and GetHashCode overrides, so Add meets no
                    // duplicates here.
                    comResults.Add(kvp.Key, kvp.Value);
                }
            }
            return comResults;
        }

        /// <summary>
        /// 从键值获取要展示的结果数据
        /// </summary>
        /// <param name="key">结果数据的键</param>
        /// <returns>返回的待展示的项目名 参数的name</returns>
        protected override string GetDiplayTextWithKey(object key)
        {
            // A non-null key that isn't a ParamKey makes this cast throw; the null test goes
            // through ParamKey's overloaded == operator.
            ParamKey paramKey = (ParamKey)key;
            if (null == paramKey)
                return string.Empty;
            else
                return paramKey.Name;
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            #region IDisposable implementation
            // Only managed cleanup on an explicit Dispose releases the designer container; the
            // base always runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            #endregion
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }
}
