/*
 * Holds seven caption strings, for parameter, upper limit, target value, lower limit, Mean, SD and
 * CV, as settable text so a user of the class can replace the defaults, for example to switch
 * language. Each default comes from a field initializer. Each property reads and writes its field
 * with no check, so null or an empty string is stored as given.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;


namespace Quavito.Hematology.CustomControls
{
    public class MultiQCNavigation
    {
        //参数
        private string parameter = "参数";
        //上限
        private string upperLimit = "上限";
        //参考值
        private string targetValue = "参考值";
        //下限
        private string lowerLimit = "下限";
        //Mean
        private string mean = "Mean";
        //SD
        private string sd = "SD";
        //Cv
        private string cv = "CV";


        #region 显式属性——供使用者切换语言

        /// <summary>
        /// 参数
        /// </summary>
        [NotifyParentProperty(true)]
        public string Parameter
        {
            // NotifyParentProperty(true) on each of these properties asks the Windows Forms
            // designer to refresh the owning property when this value changes. That matters when
            // this object is shown as a nested property in a property grid.
            get { return parameter; }
            set { parameter = value; }
        }

        /// <summary>
        /// 上限
        /// </summary>
        [NotifyParentProperty(true)]
        public string UpperLimit
        {
            get { return upperLimit; }
            set { upperLimit = value; }
        }

        /// <summary>
        /// 靶值
        /// </summary>
        [NotifyParentProperty(true)]
        public string TargetValue
        {
            get { return targetValue; }
            set { targetValue = value; }
        }

        /// <summary>
        /// 下限
        /// </summary>
        [NotifyParentProperty(true)]
        public string LowerLimit
        {
            get { return lowerLimit; }
            set { lowerLimit = value; }
        }


        /// <summary>
        /// Mean
        /// </summary>
        [NotifyParentProperty(true)]
        public string Mean
        {
            get { return mean; }
            set { mean = value; }
        }

        /// <summary>
        /// SD
        /// </summary>
        [NotifyParentProperty(true)]
        public string SD
        {
            get { return sd; }
            set { sd = value; }
        }

        /// <summary>
        /// CV
        /// </summary>
        [NotifyParentProperty(true)]
        public string CV
        {
            get { return cv; }
            set { cv = value; }
        }

        #endregion
    }
}
