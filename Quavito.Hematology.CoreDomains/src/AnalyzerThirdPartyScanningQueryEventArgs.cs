/*
 * Carries a batch of third-party scanning queries through an event, so that handlers can see which
 * client raised it and attach their responses. Only the query list is required, and it must be
 * given at construction. SourceClient and Responses start as null until the raiser or a handler
 * sets them. All three are plain settable properties, so the query list can later be replaced,
 * even with null, because only the constructor checks it.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 仪器& 鼠标扫描盘事件信息，at DomainEvents
    /// </summary>
    public class AnalyzerThirdPartyScanningQueryEventArgs : EventArgs
    {
        private object sourceClient;
        private List<AnalyzerThirdPartyScanningQuery> querys;
        private List<AnalyzerThirdPartyScanningResponse> responses;
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="srcQuery">扫描盘地址信息</param>
        /// <exception cref="ArgumentNullException">srcQuery == null</exception>
        public AnalyzerThirdPartyScanningQueryEventArgs(List<AnalyzerThirdPartyScanningQuery> srcQuery)
        {
            if (null == srcQuery)
            {
                throw new ArgumentNullException("srcQuery");
            }
            // The caller's list reference is stored, so later changes the caller makes to that
            // list are visible to handlers.
            querys = srcQuery;
        }

        /// <summary>
        /// 获取或修改来源的Client
        /// </summary>
        public object SourceClient
        {
            get { return sourceClient; }
            set { sourceClient = value; }
        }

        /// <summary>
        /// 获取或者修改查询的对象列表
        /// </summary>
        public List<AnalyzerThirdPartyScanningQuery> Querys
        {
            get { return querys; }
            set { querys = value; }
        }

        /// <summary>
        /// 获取或者修改查询的反馈列表
        /// </summary>
        public List<AnalyzerThirdPartyScanningResponse> Responses
        {
            get { return responses; }
            set { responses = value; }
        }

        /// <summary>
        /// override ToString()
        /// </summary>
        /// <returns>object string.</returns>
        public override string ToString()
        {
            // Formats both lists with the current culture; a null responses list is written as an
            // empty string by string.Format.
            return string.Format(CultureInfo.CurrentCulture, "AnalyzerHemaScanningQueryEventArgs(querys = {0}, reponses={1})", querys, responses);
        }

    }
}
