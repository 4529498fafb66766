namespace Quavito.Hematology.CommonTypes
{
    using System;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 项目名称类型默认的单位值
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class ParamDefaultUnitSuitAttribute : Attribute
    {
        /// <summary>
        /// SI中国单位制的单位
        /// </summary>
        private string siUnit = string.Empty;

        /// <summary>
        /// USA美国单位制的单位
        /// </summary>
        private string usaUnit = string.Empty;

        /// <summary>
        /// Canada加拿大单位制的单位
        /// </summary>
        private string canadaUnit = string.Empty;

        /// <summary>
        /// Holand 荷兰单位制的单位
        /// </summary>
        private string holandUnit = string.Empty;

        /// <summary>
        /// English UK英国单位制的单位
        /// </summary>
        private string englishUnit = string.Empty;

        /// <summary>
        /// China 中国单位制的单位
        /// </summary>
        private string chinaUnit = string.Empty;

        /// <summary>
        /// Europe 欧洲单位制的单位
        /// </summary>
        private string europeUnit = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParamDefaultUnitSuitAttribute"/> class.
        /// </summary>
        /// <param name = "siUnitSrc" > SI单位制下的单位 </param>
        /// <param name="usaUnitSrc">usa单位制下的单位</param>
        /// <param name="canadaUnitSrc">canada单位制下的单位</param>
        /// <param name="holandUnitSrc">holand单位制下的单位</param>
        /// <param name="englishUnitSrc">U.K单位制下的单位</param>
        internal ParamDefaultUnitSuitAttribute(string siUnitSrc, string usaUnitSrc, string canadaUnitSrc, string holandUnitSrc, string englishUnitSrc, string chinaUnitSrc, string europeUnitSrc = "")
        {
            // Values are stored as given. Null is not replaced with the empty-string defaults of
            // the fields.
            this.siUnit = siUnitSrc;
            this.usaUnit = usaUnitSrc;
            this.canadaUnit = canadaUnitSrc;
            this.holandUnit = holandUnitSrc;
            this.englishUnit = englishUnitSrc;
            this.chinaUnit = chinaUnitSrc;
            this.europeUnit = europeUnitSrc;
        }

        /// <summary>
        /// Gets the si unit.
        /// </summary>
        /// <value>The si unit.</value>
        public string SiUnit
        {
            get { return this.siUnit; }
        }

        /// <summary>
        /// Gets the usa unit.
        /// </summary>
        /// <value>The usa unit.</value>
        public string UsaUnit
        {
            get { return this.usaUnit; }
        }

        /// <summary>
        /// Gets the canada unit.
        /// </summary>
        /// <value>The canada unit.</value>
        public string CanadaUnit
        {
            get { return this.canadaUnit; }
        }

        /// <summary>
        /// Gets the holand unit.
        /// </summary>
        /// <value>The holand unit.</value>
        public string HolandUnit
        {
            get { return this.holandUnit; }
        }

        /// <summary>
        /// Gets the English unit.
        /// </summary>
        /// <value>The English unit.</value>
        public string EnglishUnit
        {
            get { return this.englishUnit; }
        }

        /// <summary>
        /// Gets the China unit.
        /// </summary>
        /// <value>The China unit.</value>
        public string ChinaUnit
        {
            get { return this.chinaUnit; }
        }

        /// <summary>
        /// 欧洲的单位
        /// </summary>
        public string EuropeUnit
        {
            get { return this.europeUnit; }
        }
    }
}
