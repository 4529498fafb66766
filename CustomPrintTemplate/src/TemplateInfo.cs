/*
 * Holds the wizard's results: the page header written by Step1.UpdateInfo and the three business
 * object names written by Step2.UpdateInfo.
 */
using System.Windows.Forms;
using PrintPlatform.TemplateManager;
using PrintPlatform.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 模板信息数据
    /// </summary>
    public class TemplateInfo
    {
        public TplHeadInfo TplHeadInfo
        {
            get { return tplHeadInfo; }
            set { tplHeadInfo = value; }
        }
        private TplHeadInfo tplHeadInfo;                  //  模板头信息

        /// <summary>
        /// 头部业务对象名称
        /// </summary>
        public string HeadBsObjName
        {
            get { return headBsObjName; }
            set { headBsObjName = value; }
        }
        private string headBsObjName;                     // 头部业务对象名称

        /// <summary>
        /// 表身业务对象名称
        /// </summary>
        public string BodyBsObjName
        {
            get { return bodyBsObjName; }
            set { bodyBsObjName = value; }
        }
        private string bodyBsObjName;                     // 表身业务对象名称

        /// <summary>
        /// 尾部业务对象名称
        /// </summary>
        public string TailBsObjName
        {
            get { return tailBsObjName; }
            set { tailBsObjName = value; }
        }
        private string tailBsObjName;                     // 尾部业务对象名称

        /// <summary>
        /// 创建TemplateInfo实例
        /// </summary>
        public TemplateInfo()
        {
            // Created here so TplHeadInfo is not null before Step1 writes it; the three names stay
            // null until Step2.UpdateInfo sets them.
            tplHeadInfo = new TplHeadInfo();
        }
    }
}
