/*
 * Holds the LabXpert host IP address as a plain string that is empty on a new instance; its format
 * is not checked here.
 */
namespace Quavito.Hematology.CommonType
{
    /// <summary>
    /// labxpert主机基本信息
    /// </summary>
    public class LabXpertInfo    
    {
        private string ipAddress = string.Empty;

        /// <summary>
        /// gets or 主机ip地址
        /// </summary>
        public string IPAdress
        {
            get
            {
                return this.ipAddress;
            }

            set
            {
                this.ipAddress = value;
            }
        }
    }
}
