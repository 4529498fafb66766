/*
 * Holds three doubles, a mean, a CV and an SD, as plain settable properties that start at 0.
 * Nothing ties them together: setting PreSD does not recompute PreCV.
 */
namespace Quavito.Hematology.CustomControls
{
    public class PreValue
    {
        /// <summary>
        /// 测试前的均值
        /// </summary>
        double preMean;

        /// <summary>
        /// 测试前的cv
        /// </summary>
        double preCV;

        /// <summary>
        /// 测试前的sd
        /// </summary>
        double preSD;


        public double PreMean
        {
            get { return this.preMean; }
            set { this.preMean = value; }
        }

        public double PreCV
        {
            get { return this.preCV; }
            set { this.preCV = value; }
        }

        public double PreSD
        {
            get { return this.preSD; }
            set { this.preSD = value; }
        }
    }
}
