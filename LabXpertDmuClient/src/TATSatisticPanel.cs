/*
 * Hosts two statistic controls side by side, each given a default time window at construction: the
 * last month, and a reference window ending one day before the first begins. Their titles come
 * from resource strings in LoadCtrlsText. The panel subscribes to each control's RunningChanged
 * event; when one control reports a change, every other control gets SetEnable with the negated
 * flag. Leaving the panel is allowed only when every control's CanLeave agrees.
 */
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public partial class  TATSatisticPanel: ModulePanel
    {
        List<TATSatisticCtrl> ctrlList;
        public TATSatisticPanel()
        {
            InitializeComponent();
            // Overrides the Font scaling mode set in InitializeComponent, so the fixed pixel
            // positions and sizes from the designer are not rescaled by font.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            var now = DateTimeHelper.Now;
            tatSatisticCtrl1.SetRegionTime(now.AddMonths(-1), now);
            // Spans from two months plus one day ago to one month plus one day ago, so it ends one
            // day before the first control's window starts.
            tatSatisticCtrl2.SetRegionTime(now.AddMonths(-2).AddDays(-1), now.AddMonths(-1).AddDays(-1));//默认上一个时间段

            // The list order decides which control CanLeave asks first, and it is the set
            // OnRunningChanged walks.
            ctrlList = new List<TATSatisticCtrl>();
            ctrlList.Add(tatSatisticCtrl1);
            ctrlList.Add(tatSatisticCtrl2);
            foreach (var item in ctrlList)
            {
                item.RunningChanged += OnRunningChanged;
            }
        }

        public override void  LoadCtrlsText()
        {
 	 	       base.LoadCtrlsText();
               tatSatisticCtrl1.Title = ResManager.GetStrOrId("IDS_STATISTIC_RESULT");
               tatSatisticCtrl2.Title = ResManager.GetStrOrId("IDS_STATISTIC_REFERENCE_RESULT");
        }

        /// <summary>
        /// 判断是否离开
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // Stops at the first control that refuses, so later controls are not asked; an empty
            // list would allow leaving.
            foreach (var item in ctrlList)
            {
                if (!item.CanLeave())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 运行状态改变
        /// </summary>
        private void OnRunningChanged(object sender, BoolEventArgs e)
        {
            foreach (var item in ctrlList)
            {
                // The sender itself is skipped, so only the other controls change state: a true
                // flag disables them, and a false flag re-enables them.
                if (!sender.Equals(item))
                {
                    item.SetEnable(!e.Info);
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。 </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
