using System.Windows.Forms;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 向导页基类：controller为所在的向导，Valid为本页输入是否有效
    /// </summary>
    public class BaseStep : UserControl
    {
        protected internal WizardForm controller;
        private bool valid = true;

        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }

        /// <summary>
        /// 把本页输入写入controller.info
        /// </summary>
        public virtual void UpdateInfo()
        {
        }

        /// <summary>
        /// 检查本页输入，无效时置Valid为false
        /// </summary>
        public virtual void CheckValid()
        {
        }
    }
}
