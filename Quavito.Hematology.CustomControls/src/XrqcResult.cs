/*
 * Groups one parameter's X–R quality-control data: its name, its X–R target and limit node, and an
 * array of X–R sample values. The constructor keeps a copy of the array, made with Array.Clone, so
 * later writes to the caller's array are not seen. The node is shared by reference. GetXrqcValue
 * returns the stored copy itself, or null when null was passed.
 */
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.CustomControls
{
    public class XrqcResult
    {
        #region 成员变量

        /// <summary>
        /// 参数名
        /// </summary>
        private string paramName;

        /// <summary>
        /// 靶值偏差结构体
        /// </summary>
        private XrtargetLimitNode xrqclimitNode;

        /// <summary>
        /// 失控日志
        /// </summary>
        private OneXrqcValue[] xrqcvalueArr;
        #endregion


        #region 构造函数
        public XrqcResult(string name, XrtargetLimitNode limitNode, OneXrqcValue[] valueArr)
        {
            this.paramName = name;
            this.xrqclimitNode = limitNode;

            if (valueArr != null)
            {
                this.xrqcvalueArr = (OneXrqcValue[])valueArr.Clone();
            }
            else
            {
                this.xrqcvalueArr = null;
            }
        }


        #endregion

        #region 属性

        public string ParamName
        {
            get { return this.paramName; }
            set { this.paramName = value; }
        }

        public XrtargetLimitNode XrqclimitNode 
        {
            get { return this.xrqclimitNode; }
        }
        #endregion

        public OneXrqcValue[] GetXrqcValue()
        {
            return this.xrqcvalueArr;
        }
    }
}
