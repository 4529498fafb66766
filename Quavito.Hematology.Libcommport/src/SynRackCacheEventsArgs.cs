/*
 * Event arguments that carry one EvtRackCache value, exposed read-only and included in the
 * ToString text.
 */
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.Libcommport {

  /// <summary>
  /// 架缓存同步完成事件参数。
  /// </summary>
  [Serializable]
  [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "可见性符合ISO的标准")]
  public class SynRackCacheEventsArgs : EventArgs {

    /// <summary>
    /// The Empty default is always replaced, because the only constructor assigns info.
    /// </summary>
    private AutoExamChannelNativeMethods.EvtRackCache info = AutoExamChannelNativeMethods.EvtRackCache.Empty;

    /// <summary>
    /// 构造函数。
    /// </summary>
    /// <param name="srcInfo">架缓存同步信息对象。</param>
    public SynRackCacheEventsArgs(AutoExamChannelNativeMethods.EvtRackCache srcInfo) {
      info = srcInfo;
    }

    /// <summary>
    /// 获取架缓存同步信息。
    /// </summary>
    public AutoExamChannelNativeMethods.EvtRackCache Info {
      // Returns a copy of the stored struct.
      get { return info; }
    }

    /// <summary>
    /// 返回架缓存同步完成事件参数对象的字符串表现形式。
    /// </summary>
    /// <returns>架缓存同步完成事件参数对象的字符串表现形式 </returns>
    public override string ToString() {
      // Formats with the current culture and relies on the struct's own string form.
      return string.Format(CultureInfo.CurrentCulture, "SynRackCacheEventsArgs(info={0})", info);
    }
  }
}
