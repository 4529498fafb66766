/*
 * Holds two parallel sets of quality-control limits, one for the X chart and one for the R chart.
 * Each set has an upper limit, target, lower limit, mean, CV, SD, and format strings for the
 * target and the mean. Every field is marked NonSerialized, so a formatter that honours that
 * attribute skips all of them. The parameterless constructor leaves every number at 0 and every
 * format string null. The properties read and write the fields with no check.
 */
using System;


using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public class XrtargetLimitNode
    {
        #region 成员变量

        //X
        [NonSerialized]
        private double uplimitX;

        [NonSerialized]
        private double targetX;

        [NonSerialized]
        private double lowlimitX;

        [NonSerialized]
        private double meanx;

        [NonSerialized]
        private double cvx;

        [NonSerialized]
        private double sdx;

        [NonSerialized]
        private string targetFormatX;

        [NonSerialized]
        private string meanFormatX;

        //R
        [NonSerialized]
        private double uplimitR;

        [NonSerialized]
        private double targetR;

        [NonSerialized]
        private double lowlimitR;

        [NonSerialized]
        private double meanr;

        [NonSerialized]
        private double cvr;

        [NonSerialized]
        private double sdr;

        [NonSerialized]
        private string targetFormatR;

        [NonSerialized]
        private string meanFormatR;
        #endregion

        #region 构造函数
        public XrtargetLimitNode()
        {

        }

        /// <summary>
        /// 上下限，靶值，偏移，均值，cv，sd
        /// </summary>
        public XrtargetLimitNode(double upvalueX, double targetvalueX, double lowvalueX,double meanvalueX, double sdvalueX, double cvvalueX,
                                 string targetFmtX, string meanFmtX, double upvalueR, double targetvalueR, double lowvalueR,double meanvalueR, double sdvalueR, double cvvalueR,
                                 string targetFmtR, string meanFmtR)
        {
            // Parameters come as two groups of eight, X first and then R. Each group is ordered
            // upper limit, target, lower limit, mean, SD, CV, target format, mean format. Swapping
            // an X argument with an R argument compiles without error, since the types match.
            uplimitX = upvalueX;
            targetX = targetvalueX;
            lowlimitX = lowvalueX;
            // SD and CV are assigned before the mean, unlike the parameter order; each field is
            // set once, so this has no effect.
            sdx = sdvalueX;
            cvx = cvvalueX;
            meanx = meanvalueX;
            targetFormatX = targetFmtX;
            meanFormatX = meanFmtX;
            // The R group is filled the same way as the X group. No value is derived from the X
            // side, so targetR, for example, stays independent of targetX.
            uplimitR = upvalueR;
            targetR = targetvalueR;
            lowlimitR = lowvalueR;
            sdr = sdvalueR;
            cvr = cvvalueR;
            meanr = meanvalueR;
            targetFormatR = targetFmtR;
            meanFormatR = meanFmtR;
        }
        #endregion

        #region 属性

        /// <summary>
        /// No setter checks that LowLimitX is at most TargetX and TargetX at most UpLimitX; a lower
        /// limit of 10 with an upper limit of 5 is kept as given.
        /// </summary>
        public double TargetX
        { 
            get { return targetX; }
            set { targetX = value; }
        }

        public double UpLimitX
        {
            get { return uplimitX; }
            set { uplimitX = value; }
        }

        public double LowLimitX
        {
            get { return lowlimitX; }
            set { lowlimitX = value; }
        }

        public double MeanX
        { 
            
            get { return meanx; }
            set { meanx = value; }
        }

        public double Cvx
        {
            get { return cvx; }
            set { cvx = value; }
        }

        public double Sdx
        {
            get { return sdx; }
            set { sdx = value; }
        }

        public string TargetFormatX
        {
            get { return targetFormatX; }
            set { targetFormatX = value; }
        }

        /// <summary>
        /// The format strings are only stored; nothing in this class formats a number with them.
        /// </summary>
        public string MeanFormatX
        {
            get { return meanFormatX; }
            set { meanFormatX = value; }
        }

        public double TargetR
        { 

            get { return targetR; }
            set { targetR = value; }
        }
  
        public double UpLimitR
        {
            get { return uplimitR; }
            set { uplimitR = value; }
        }

        public double LowLimitR
        {
            get { return lowlimitR; }
            set { lowlimitR = value; }
        }

        public double MeanR
        { 
            get { return meanr; }
            set { meanr = value; }
        }

        public double Cvr
        {
            get { return cvr; }
            set { cvr = value; }
        }

        public double Sdr
        {
            get { return sdr; }
            set { sdr = value; }
        }

        public string TargetFormatR
        {
            get { return targetFormatR; }
            set { targetFormatR = value; }
        }

        public string MeanFormatR
        {
            get { return meanFormatR; }
            set { meanFormatR = value; }
        }
        #endregion
    }

}
