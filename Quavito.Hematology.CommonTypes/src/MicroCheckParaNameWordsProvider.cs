/*
 * Gives one shared object whose 27 readonly string fields hold the names used for microscope
 * recheck; each value equals its field name. ParaNameWordsProvider's constructor reads 20 of these
 * fields to build its AbnormalParams list. Reading that provider therefore runs this class's
 * static initialization first.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数名称
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class MicroCheckParaNameWordsProvider
    {
        #region 初始化
        /// <summary>
        /// Private, so the static instance field holds the only object that ordinary code can
        /// reach.
        /// </summary>
        private MicroCheckParaNameWordsProvider() { }

        /// <summary>
        /// Returns the same object on every read; the static initializer has already built it.
        /// </summary>
        public static MicroCheckParaNameWordsProvider Instance { get { return instance; } }

        private static MicroCheckParaNameWordsProvider instance = new MicroCheckParaNameWordsProvider();
        #endregion

        /// <summary>
        /// 显微镜复检
        /// </summary>
        [DataMember]
        public readonly string NeuSN = "NeuSN";

        [DataMember]
        public readonly string NeuBN = "NeuBN";

        /// <summary>
        /// Neu, Lym, Mon, Eos and Bas, together with NRbc and Other, are the seven fields that
        /// ParaNameWordsProvider does not add to AbnormalParams.
        /// </summary>
        [DataMember]
        public readonly string Neu = "Neu";

        [DataMember]
        public readonly string Lym = "Lym";

        [DataMember]
        public readonly string Mon = "Mon";

        [DataMember]
        public readonly string Eos = "Eos";

        [DataMember]
        public readonly string Bas = "Bas";

        /// <summary>
        /// ALym and every field after it down to Pla appear in AbnormalParams, as do NeuSN and
        /// NeuBN.
        /// </summary>
        [DataMember]
        public readonly string ALym = "ALym";

        [DataMember]
        public readonly string PlaALym = "PlaALym";

        [DataMember]
        public readonly string MonALym = "MonALym";

        [DataMember]
        public readonly string InfALym = "InfALym";

        [DataMember]
        public readonly string OtherALym = "OtherALym";

        [DataMember]
        public readonly string NeuMetGran = "NeuMetGran";

        [DataMember]
        public readonly string NeuMyeGran = "NeuMyeGran";

        [DataMember]
        public readonly string ProGran = "ProGran";

        [DataMember]
        public readonly string EosProGran = "EosProGran";

        [DataMember]
        public readonly string BasProGran = "BasProGran";

        /// <summary>
        /// ProLym and ProMon are added to AbnormalParams after the blast names, so that list's
        /// order differs from the field order here.
        /// </summary>
        [DataMember]
        public readonly string ProLym = "ProLym";

        [DataMember]
        public readonly string ProMon = "ProMon";

        /// <summary>
        /// The value "Blasts" is the same text as one of the CellaVision category literals.
        /// </summary>
        [DataMember]
        public readonly string Blasts = "Blasts";

        [DataMember]
        public readonly string BlaNeu = "BlaNeu";

        [DataMember]
        public readonly string BlaMon = "BlaMon";

        [DataMember]
        public readonly string BlaLym = "BlaLym";

        [DataMember]
        public readonly string BlaImm = "BlaImm";

        [DataMember]
        public readonly string Pla = "Pla";

        [DataMember]
        public readonly string NRbc = "NRbc";

        /// <summary>
        /// Other is also the same text as the CellaVision category literal "Other", and it is left
        /// out of AbnormalParams.
        /// </summary>
        [DataMember]
        public readonly string Other = "Other";
    }
}
