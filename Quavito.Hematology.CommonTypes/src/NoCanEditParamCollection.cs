/*
 * Defines three shared, fixed lists of parameter names: one the class name marks as not editable,
 * one for CRP and one for SAA. Each list is built once by a static field initializer that calls a
 * private factory. All entries come from ParaNameWordsProvider.Instance, so first reading any
 * Instance here initializes that provider, and through it MicroCheckParaNameWordsProvider. Callers
 * get the same List<string> every time. Because the lists and their setters are public, a change
 * made by one caller is visible to all.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 不能编辑的参数集合
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class NoCanEditParamCollection
    {
        /// <summary>
        /// 实例
        /// </summary>
        private static NoCanEditParamCollection instance = CreateNoCanEditParamCollection();

        /// <summary>
        /// 单例对象
        /// </summary>
        public static NoCanEditParamCollection Instance { get { return instance; } }

        /// <summary>
        /// 参数集合
        /// </summary>
        [DataMember]
        public List<string> NoCanEditParams { get; set; }

        /// <summary>
        /// Fills NoCanEditParams with seven Count names: Bas, Eos, Lym, Neu, Mon, Img and Nrbc. The
        /// matching Percent names are not in it, so a membership test on, for example, "NeuPercent"
        /// is false.
        /// </summary>
        private static NoCanEditParamCollection CreateNoCanEditParamCollection()
        {
            // NoCanEditParams is null until the assignment below.
            var noCanEditParamCollection = new NoCanEditParamCollection();
            noCanEditParamCollection.NoCanEditParams = new List<string> { ParaNameWordsProvider.Instance.BasCount,
                                                                          ParaNameWordsProvider.Instance.EosCount,
                                                                          ParaNameWordsProvider.Instance.LymCount,
                                                                          ParaNameWordsProvider.Instance.NeuCount,
                                                                          ParaNameWordsProvider.Instance.MonCount,
                                                                          ParaNameWordsProvider.Instance.ImgCount,
                                                                          ParaNameWordsProvider.Instance.NrbcCount};
            // Returned to the static initializer, which stores it as the shared instance.
            return noCanEditParamCollection;
        }
    }

    /// <summary>
    /// Uses the same single-instance pattern as the class above, here holding the CRP parameter
    /// names.
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class CrpParamCollection
    {
        /// <summary>
        /// 实例
        /// </summary>
        private static CrpParamCollection instance = CreateCrpParamCollection();

        /// <summary>
        /// 单例对象
        /// </summary>
        public static CrpParamCollection Instance { get { return instance; } }

        /// <summary>
        /// 参数集合
        /// </summary>
        [DataMember]
        public List<string> CrpParams { get; set; }

        /// <summary>
        /// Lists Crp, HSCrp and ConCrp, in that order. DefaultCrp and RawCrp, which the provider
        /// also defines, are left out.
        /// </summary>
        private static CrpParamCollection CreateCrpParamCollection()
        {
            var crpParamCollection = new CrpParamCollection();
            crpParamCollection.CrpParams = new List<string> { ParaNameWordsProvider.Instance.Crp,
                                                                          ParaNameWordsProvider.Instance.HSCrp,
                                                                          ParaNameWordsProvider.Instance.ConCrp,};
            // Stored by the static initializer as the shared instance.
            return crpParamCollection;
        }
    }

    /// <summary>
    /// Uses the same single-instance pattern again, here for the SAA parameter names.
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]
    public class SaaParamCollection
    {
        /// <summary>
        /// 实例
        /// </summary>
        private static SaaParamCollection instance = CreateSaaParamCollection();

        /// <summary>
        /// 单例对象
        /// </summary>
        public static SaaParamCollection Instance { get { return instance; } }

        /// <summary>
        /// 参数集合
        /// </summary>
        [DataMember]
        public List<string> SaaParams { get; set; }

        private static SaaParamCollection CreateSaaParamCollection()
        {
            var saaParamCollection = new SaaParamCollection();
            // The entries are the provider's values "SAA" and "SAACRP". These are upper case,
            // unlike the field names Saa and SaaCrp, so an ordinal case-sensitive match against
            // "Saa" would not find them.
            saaParamCollection.SaaParams = new List<string> { ParaNameWordsProvider.Instance.Saa,
                                                              ParaNameWordsProvider.Instance.SaaCrp ,};
            // Stored by the static initializer as the object Instance returns.
            return saaParamCollection;
        }
    }
}
