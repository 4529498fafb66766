/*
 * Groups one parameter's quality-control data: its name, a display format string, its target and
 * limit node, and an array of sample values. The constructor copies the array, so later changes to
 * the caller's array do not reach this object. The node is kept by reference and shared with the
 * caller.
 */
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public class QCResult
    {
        #region 成员变量

        /// <summary>
        /// 参数名
        /// </summary>
        private string paramName;

        private string qcdataFormat;

        /// <summary>
        /// 靶值偏差结构体
        /// </summary>
        private TargetLimitNode qclimitNode;

        /// <summary>
        /// 失控日志
        /// </summary>
        private OneqcValue[] qcvalueArr;
        #endregion


        #region 构造函数
        public QCResult(string name, TargetLimitNode limitNode, OneqcValue[] valueArr,string dataFormat)
        {
            this.paramName = name;
            this.qclimitNode = limitNode;
            this.qcdataFormat = dataFormat;
            if (valueArr != null)
            {
                // Array.Clone makes a shallow copy; because OneqcValue is a struct, the elements
                // themselves are copied.
                this.qcvalueArr = (OneqcValue[])valueArr.Clone();
            }
            else
            {
                this.qcvalueArr = null;
            }
        }


        #endregion

        #region 属性

        public string ParamName
        {
            get { return this.paramName; }
            set { this.paramName = value; }
        }

        public string DataFormat
        {
            get { return this.qcdataFormat; }
            set { this.qcdataFormat = value; }
        }
        public TargetLimitNode QCLimitNode
        {
            get { return this.qclimitNode; }
        }
        #endregion

        #region 内部函数
        public OneqcValue[] GetqcValue()
        {
            // Returns the stored array itself, not a further copy, or null when the constructor
            // got null.
            return this.qcvalueArr;
        }
        #endregion
    }

}
