/*
 * Holds the target value, upper and lower limits, mean, SD and CV of one quality-control
 * parameter, all as doubles. It also holds format strings for the target and the mean, and flags
 * telling whether the target or the range was modified. Every field carries NonSerialized, so a
 * formatter that honours that attribute writes none of them. The parameterless constructor leaves
 * all numbers at 0, both format strings null and both flags false.
 */
using System;

using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public class TargetLimitNode
    {
        #region 成员变量

        //成员变量都按照双精度保存
        [NonSerialized]
        private double uplimit;

        [NonSerialized]
        private double target;

        [NonSerialized]
        private double lowLimit;

        [NonSerialized]
        private double mean;

        [NonSerialized]
        private double cv;

        [NonSerialized]
        private double sd;

        [NonSerialized]
        private string targetFormat;

        [NonSerialized]
        private string meanFormat;

        [NonSerialized]
        private bool isTargetModified;

        [NonSerialized]
        private bool isRangeModified;
        #endregion

        #region 构造函数

        public TargetLimitNode()
        {

        }

        /// <summary>
        /// Parameters come in the order upper limit, target, lower limit, mean, SD, CV, then the
        /// two formats and the two flags; middlevalue becomes the target. Nothing checks that the
        /// lower limit is at most the target and the target at most the upper limit, so swapped
        /// limits are stored as given.
        /// </summary>
        public TargetLimitNode(double upvalue, double middlevalue, double lowvalue, double meanvalue, double sdvalue, double cvvalue,
                               string targetFmt,string meanFmt,bool targetModified,bool rangeModified)
        {
            uplimit = upvalue;
            target = middlevalue;
            lowLimit = lowvalue;
            // SD and CV are assigned before the mean, unlike the parameter order; each field is
            // set once, so the order has no effect.
            sd = sdvalue;
            cv = cvvalue;
            mean = meanvalue;
            targetFormat = targetFmt;
            meanFormat = meanFmt;
            isTargetModified = targetModified;
            isRangeModified = rangeModified;
        }
        #endregion

        #region 属性

        public double Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
            }
        }

       
        public double UpLimit
        {
            get
            {
                return this.uplimit;
            }
            set
            {
                this.uplimit = value;
            }
        }

        
        public double LowLimit
        {
            get
            {
                return this.lowLimit;
            }
            set
            {
                this.lowLimit = value;
            }
        }

        
        public double Mean
        {
            get
            {
                return this.mean;
            }
            set
            {
                this.mean = value;
            }
        }

       
        public double CV
        {
            get
            {
                return this.cv;
            }
            set
            {
                this.cv = value;
            }
        }

        
        public double SD
        {
            get
            {
                return this.sd;
            }
            set
            {
                this.sd = value;
            }
        }

        
        public string TargetFormat
        {
            // The format strings are only stored here; this class never applies them to the
            // numbers.
            get
            {
                return targetFormat;
            }
            set
            {
                targetFormat = value;
            }
        }

       
        public string MeanFormat
        {
            get
            {
                return meanFormat;
            }
            set
            {
                meanFormat = value;
            }
        }

       
        public bool IsTargetModified
        {
            // IsTargetModified and IsRangeModified are independent flags; changing Target or a
            // limit does not set them.
            get { return isTargetModified; }
            set { isTargetModified = value; }
        }

        
        public bool IsRangeModified
        {
            get { return isRangeModified; }
            set { isRangeModified = value; }
        }
        #endregion
    }
}
