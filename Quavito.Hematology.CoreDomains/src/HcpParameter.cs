/*
 * Holds one named result with its unit, the element that ResolveQcCommData fills and serializes as
 * Name, Unit and Result inside each QC sample's Parameters array.
 */
namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 返回参数
    /// </summary>
    public class HcpParameter
    {
        /// <summary>
        /// Leaves Name and Unit null and Result 0 until the properties are set, as
        /// ResolveQcCommData does.
        /// </summary>
        public HcpParameter()
        {

        }
        /// <summary>
        /// Sets all three values at once without checking them.
        /// </summary>
        public HcpParameter(string name, string unit, double result)
        {
            this.name = name;
            this.unit = unit;
            this.result = result;
        }
        /// <summary>
        /// 参数名称
        /// </summary>
        private string name;
        
        /// <summary>
        /// 单位
        /// </summary>
        private string unit;

        /// <summary>
        /// 结果
        /// </summary>
        private double result;

        /// <summary>
        /// 参数名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// 结果
        /// </summary>
        public double Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
