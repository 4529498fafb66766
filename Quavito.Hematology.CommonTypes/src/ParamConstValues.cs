using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// æ°å­åæ°çå¼å§ç»å¸¸éå¼
    /// </summary>
    [DataContract(Namespace = "http://instrument.example/")]
    public class ParamConstValues
    {
        /// <summary>
        /// ä»¥åååºé¨åååç ´åæ°æ¥æ¶è½è¦ååçå¼
        /// </summary>
        private double paramLow = 0;

        #region åææ§è½è®¾è®¡ä¸­éä¹¦å®ä¹çåæ°æ å¼
        /// <summary>
        /// åææ°æ®æ åï¼æ ææ°æ®
        /// </summary>
        private double invalidParamValue = -100000;

        /// <summary>
        /// åææ°æ®æ åï¼ç©ºå
        /// </summary>
        private double emptyParamValue = -100001;

        /// <summary>
        /// åææ°æ®æ åï¼ç©ºå
        /// </summary>
        private readonly double notApplicableParamValue = -100011;
        #endregion

        /// <summary>
        /// åæ°å¼çççä½æ°ä½æ°
        /// </summary>
        private int parameterValueElipsionDigits = 5;

        /// <summary>
        /// ä¸ºäºé²æ­¢æµ®ç¹æ°ç²¾åº¦è¯¯å·®é 
        /// </summary>
        private readonly int multiple = 1000000;

        /// <summary>
        /// 比ä¹ä¸è¨èæ°å¼çä¼ç§æ³å¨ 5000 åè¶åºåºç°é®é¢
        /// </summary>
        private double paramHigh = 5000;

        /// <summary>
        /// æ°å¼æ ¼å¼ååæ ¼å¼ï¼å°æ°ç¹ä¸ä½
        /// </summary>
        private string paramFormat = "F3";

        /// <summary>
        /// åææ°æ®åæ ååæ ¼å¼ï¼æ ææ°æ®
        /// </summary>
        private string invalidParamValueText = "****";

        /// <summary>
        /// é«ç°è¡æ¬åæ ¼å¼ï¼å¼¹æ§ç¦»å¢æº
        /// </summary>
        private string highLinearityParamValueText = "++++";

        /// <summary>
        /// ä½ç°è¡æ¬åæ ¼å¼ï¼å¼¹æ§ç¦»å¢æº
        /// </summary>
        private string lowLinearityParamValueText = "----";

        /// <summary>
        /// éåå è½½æ­é æ¹æ³ä¸ºç§æ 
        /// </summary>
        private ParamConstValues() { }

        /// <summary>
        /// è·åï¼æ ææ°æ®
        /// </summary>
        [DataMember]
        public double InvalidParamValue
        {
            // The three sentinels (-100000, -100001, -100011) are all below zero, so
            // IsParamResultValidComputeValue rejects each of them.
            get { return invalidParamValue; }
            // Deserializing runs no constructor or field initializer, so a copy holds what the
            // setter keeps.
            set { invalidParamValue = value; }
        }

        /// <summary>
        /// è·åï¼ç©ºå
        /// </summary>
        [DataMember]
        public double EmptyParamValue
        {
            get { return emptyParamValue; }
            set { emptyParamValue = value; }
        }

        /// <summary>
        /// è·åæå±æ§
        /// </summary>
        public double NotApplicableParamValue
        {
            get { return notApplicableParamValue; }
            set { }
        }

        /// <summary>
        /// è·å â¼³ æ°å¼çççä½æ°ä½æ°
        /// </summary>
        [DataMember]
        public int ParameterValueElipsionDigits
        {
            get { return parameterValueElipsionDigits; }
            set { parameterValueElipsionDigits = value; }
        }

        /// <summary>
        ///  è·åä¸ºäºé²æ­¢æµ®ç¹æ°ç²¾åº¦è¯¯å·®é  
        /// </summary>
        public int Multiple
        {
            // Has no setter and no DataMember, so unlike its neighbours it is not serialized.
            get { return multiple; }
        }

        /// <summary>
        /// è·å 比ä¹ä¸è¨èæ°å¼çä¼ç§æ³å¨ 5000 åè¶åºåºç°é®é¢
        /// </summary>
        [DataMember]
        public double ParamHigh
        {
            get { return paramHigh; }
            set { paramHigh = value; }
        }

        /// <summary>
        /// è·å ä»¥åååºé¨åååç ´åæ°æ¥æ¶è½è¦ååçå¼
        /// </summary>
        [DataMember]
        public double ParamLow
        {
            get { return paramLow; }
            set { paramLow = value; }
        }

        /// <summary>
        /// è·å æ°å¼æ ¼å¼ååæ ¼å¼ï¼å°æ°ç¹ä¸ä½
        /// </summary>
        [DataMember]
        public string ParamFormat
        {
            // Means fixed-point with three decimals. For example, 12.3456 gives "12.346", using
            // the decimal separator of the culture passed in.
            get { return paramFormat; }
            set { paramFormat = value; }
        }

        /// <summary>
        /// è·å åææ°æ®åæ ååæ ¼å¼ï¼æ ææ°æ®
        /// </summary>
        [DataMember]
        public string InvalidParamValueText
        {
            get { return invalidParamValueText; }
            set { invalidParamValueText = value; }
        }

        /// <summary>
        /// è·å ä½ç°è¡æ¬åæ ¼å¼ï¼å¼¹æ§ç¦»éæ£
        /// </summary>
        [DataMember]
        public string LowLinearityParamValueText
        {
            get { return lowLinearityParamValueText; }
            set { lowLinearityParamValueText = value; }
        }

        /// <summary>
        /// è·å é«ç°è¡æ¬åæ ¼å¼ï¼å¼¹æ§ç¦»éæ£
        /// </summary>
        [DataMember]
        public string HighLinearityParamValueText
        {
            get { return highLinearityParamValueText; }
            set { highLinearityParamValueText = value; }
        }

        /// <summary>
        /// è·å è®¡ç®ç<paramref name="value"></paramref>æ¯å¦æå¼
        /// </summary>
        /// <param name="value">è¯å®çå¼</param>
        /// <returns>true æå¼ï¼false æ å¼</returns>
        public bool IsParamResultValidComputeValue(object value)
        {
            //ä¸åµä¸ç®å¤å¸¸ç¨å¯¹è±¡
            if (value == null || !(value is double))
            {
                // Only a boxed double passes. A boxed int 5 or float 5f returns false, while 5.0
                // returns true.
                return false;
            }

            //éå¯¹è¾ä¸å¸¸ç¨çåæ°å¼æ ¡éªæ¹æ³
            if ((double)value < 0)
            {
                // Zero counts as valid. Values above ParamHigh (5000) still return true, because
                // only the lower bound is checked.
                return false;
            }

            return true;
        }

        /// <summary>
        /// è·åå®ä¾å¯¹è±¡
        /// </summary>
        public static ParamConstValues Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// The single shared instance. The private constructor stops any other instance from being
        /// made in code.
        /// </summary>
        private static readonly ParamConstValues instance = new ParamConstValues();
    }
}
