using System.ServiceModel;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// WCF基本的HTTP的绑定
    /// </summary>
    public class BasicHttpBindingExt : BasicHttpBinding {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BasicHttpBindingExt() {
            //最大的数组长度
            this.ReaderQuotas.MaxArrayLength = int.MaxValue;
            //最大的字符数
            this.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            //最大的字符数
            this.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            //每次传输最大的字节数
            this.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            //最大深度
            this.ReaderQuotas.MaxDepth = 128; //当系统抛出异常时，可适当设大
        }
    }
}
