/*
 * Pairs one instrument model and one sampling (blood) mode with the analysis-mode codes offered
 * under that pairing, for use as dropdown options. Each instance is filled once by its constructor
 * and then only read through getter-only properties. The public static arrays group these pairings
 * by instrument series; within a table one model shows up once per sampling mode it accepts, each
 * with its own code list. FilterBloodModeEntries takes one of those tables and keeps only the
 * entries whose instrument is in a caller-given set, so a screen can show just the rows for the
 * connected models. Every BodyFluid entry in the tables offers only "CD".
 */
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器与允许进样模式的结合类（用于下拉显示选项）
    /// </summary>
    public class InstrumentModeCombine
    {
        /// <summary>
        /// The instrument model of this pairing. FilterBloodModeEntries reads it through the
        /// InstrumentType property to decide whether the entry is kept.
        /// </summary>
        private InstrumentType instrumentType;
        /// <summary>
        /// The sampling mode this entry allows for its instrument. The same instrument appears once
        /// per allowed mode, so a model with four modes has four entries in its table.
        /// </summary>
        private BloodMode supportBloodMode;
        /// <summary>
        /// The analysis-mode codes offered under this instrument and sampling mode, kept in the
        /// order the constructor received them. In the R-capable tables, for example, the
        /// Prediluent rows leave out "CR8X" and "CDR8X", which the WholeBlood rows of the same
        /// model include.
        /// </summary>
        private string[] supportAnalyseMode;

        /// <summary>
        /// Exposes the stored instrument model. It has no setter, so code outside the class cannot
        /// move an entry to another instrument after it is built.
        /// </summary>
        public InstrumentType InstrumentType
        {
            // Returns the field unchanged; the only assignment in the class is in the constructor.
            get { return instrumentType; }
        }

        /// <summary>
        /// Exposes the sampling mode of this pairing. Like the other two properties it is read-only
        /// from outside.
        /// </summary>
        public BloodMode SupportBloodMode
        {
            // Returns the value the constructor stored, with no conversion.
            get { return supportBloodMode; }
        }

        /// <summary>
        /// Exposes the allowed analysis-mode codes for this instrument and sampling mode.
        /// </summary>
        public string[] SupportAnalyseMode
        {
            // Returns the stored array itself rather than a copy, so element changes made through
            // it are seen by every holder of this instance, including the static table that
            // contains it.
            get { return supportAnalyseMode; }
        }

        /// <summary>
        /// 类的构造函数
        /// </summary>
        /// <param name="instrument">仪器类型</param>
        /// <param name="bloodMode">进样模式</param>
        /// <param name="supportAnalyseMode">不同仪器的进样模式支持分析模式</param>        
        public InstrumentModeCombine(InstrumentType instrument, BloodMode bloodMode, params string[] supportAnalyseMode)
        {
            // Stores the instrument model that FilterBloodModeEntries later compares against.
            this.instrumentType = instrument;
            // Stores the sampling mode given for this entry.
            this.supportBloodMode = bloodMode;
            // Keeps the params array as received. Called with no code arguments it holds an empty
            // array; called with an explicit null array it holds null, and SupportAnalyseMode then
            // returns null.
            this.supportAnalyseMode = supportAnalyseMode;
        }

        /// <summary>
        /// 根据仪器类型过滤出符合条件的进样模式与适用设备组合
        /// </summary>
        /// <param name="baseEntries">基准组合数组</param>
        /// <param name="instrumentTypes">仪器类型组</param>
        internal static InstrumentModeCombine[] FilterBloodModeEntries(InstrumentModeCombine[] baseEntries, params InstrumentType[] instrumentTypes)
        {
            // Collects matches in a list first, because how many entries will pass is not known
            // until every entry has been tested.
            var list = new List<InstrumentModeCombine>();
            // Walks the base table in its own order, so the result keeps that order. A null
            // baseEntries makes the foreach throw a NullReferenceException before anything is
            // added.
            foreach (var item in baseEntries)
            {
                // Keeps an entry when its instrument model equals any of the requested types. Each
                // entry is tested once, so repeating a type in instrumentTypes adds nothing twice.
                // An empty instrumentTypes matches nothing and gives an empty result. Example:
                // filtering Bc7500SerialEntries (16 entries) by BC7500R keeps its 4 rows,
                // WholeBlood, TinyWholeBlood, Prediluent and BodyFluid, in that order.
                if (instrumentTypes.Contains(item.InstrumentType))
                {
                    // Adds the same instance that the base table holds, not a copy, so the
                    // filtered array and the static table share these entries.
                    list.Add(item);
                }                
            }
            // Returns a new array sized to the matches. With two requested types, BC7500R and
            // BC7500NR, against Bc7500SerialEntries the result has 8 entries: the four BC7500R
            // rows followed by the four BC7500NR rows, matching their positions in the table.
            return list.ToArray();
        }

        /// <summary>
        /// BC60R/VET-Serial支持进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc60RVetSerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC60R_VET,BloodMode.WholeBlood,"CDR"),                
            new InstrumentModeCombine(InstrumentType.BC60R_VET,BloodMode.Prediluent,"CDR"),                
        };

        /// <summary>
        /// BC75R/VET-Serial支持进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc75RVetSerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC75R_VET,BloodMode.WholeBlood,"CD","CDR"),
            new InstrumentModeCombine(InstrumentType.BC75R_VET,BloodMode.Prediluent,"CD","CDR")
        };

        /// <summary>
        /// BC5000/VET-Serial支持进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc5000VetSerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC5000_VET,BloodMode.WholeBlood,"CD"),
            new InstrumentModeCombine(InstrumentType.BC5000_VET,BloodMode.Prediluent,"CD")
        };

        /// <summary>
        /// BC-7500系列（不带CRP）,进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc7500SerialEntries = new InstrumentModeCombine[]
        {                    
            new InstrumentModeCombine(InstrumentType.BC7500B, BloodMode.WholeBlood, "C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500B, BloodMode.TinyWholeBlood, "C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500B, BloodMode.Prediluent, "C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500B, BloodMode.BodyFluid, "CD"),                    
            new InstrumentModeCombine(InstrumentType.BC7500N, BloodMode.WholeBlood, "C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500N, BloodMode.TinyWholeBlood, "C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500N, BloodMode.Prediluent, "C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500N, BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.BC7500R, BloodMode.WholeBlood,"C","CD","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500R, BloodMode.TinyWholeBlood,"C","CD","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500R, BloodMode.Prediluent,"C","CD","CDR", "CR", "R"),
            new InstrumentModeCombine(InstrumentType.BC7500R, BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500NR, BloodMode.WholeBlood,"C","CD","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500NR, BloodMode.TinyWholeBlood,"C","CD","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500NR, BloodMode.Prediluent,"C","CD","CDR", "CR", "R"),
            new InstrumentModeCombine(InstrumentType.BC7500NR, BloodMode.BodyFluid,"CD")
        };

        /// <summary>
        /// BC-7300CRP/BC-7500CRP系列（仪器模式有CRP），进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc73CRP_75CRPSerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC7300BCRP,BloodMode.WholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7300BCRP,BloodMode.TinyWholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7300BCRP,BloodMode.Prediluent,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7300BCRP,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500CRP,BloodMode.WholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7500CRP,BloodMode.TinyWholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7500CRP,BloodMode.Prediluent,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7500CRP,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7300NCRP,BloodMode.WholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7300NCRP,BloodMode.TinyWholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7300NCRP,BloodMode.Prediluent,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7300NCRP,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500NCRP,BloodMode.WholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7500NCRP,BloodMode.TinyWholeBlood,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7500NCRP,BloodMode.Prediluent,"C","CD","CRP"),
            new InstrumentModeCombine(InstrumentType.BC7500NCRP,BloodMode.BodyFluid,"CD"),

            new InstrumentModeCombine(InstrumentType.BC7300RCRP,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7300RCRP,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7300RCRP,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R"),
            new InstrumentModeCombine(InstrumentType.BC7300RCRP,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500RCRP,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500RCRP,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500RCRP,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R"),
            new InstrumentModeCombine(InstrumentType.BC7500RCRP,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCRP,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCRP,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCRP,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCRP,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCRP,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCRP,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCRP,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCRP,BloodMode.BodyFluid,"CD"),

        };

        /// <summary>
        /// BC-73CS/75CS/76CS系列（仪器模式有CRP,SAA），进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc73CS_75CS_76CSSerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC7500BCS,BloodMode.WholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500BCS,BloodMode.TinyWholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500BCS,BloodMode.Prediluent,"C","CD","CRP","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7500BCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7300NCS,BloodMode.WholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7300NCS,BloodMode.TinyWholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7300NCS,BloodMode.Prediluent,"C","CD","CRP","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7300NCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500NCS,BloodMode.WholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500NCS,BloodMode.TinyWholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500NCS,BloodMode.Prediluent,"C","CD","CRP","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7500NCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7600NCS,BloodMode.WholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7600NCS,BloodMode.TinyWholeBlood,"C","CD","CRP","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7600NCS,BloodMode.Prediluent,"C","CD","CRP","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7600NCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500RCS,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500RCS,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500RCS,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7500RCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCS,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCS,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCS,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7300NRCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCS,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCS,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCS,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7500NRCS,BloodMode.BodyFluid,"CD"),
            new InstrumentModeCombine(InstrumentType.BC7600NRCS,BloodMode.WholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7600NRCS,BloodMode.TinyWholeBlood,"C","CD","CRP","CDR", "CR", "R","CR8X","CDR8X","SAA", "SAAD"),
            new InstrumentModeCombine(InstrumentType.BC7600NRCS,BloodMode.Prediluent,"C","CD","CRP","CDR", "CR", "R","SAA"),
            new InstrumentModeCombine(InstrumentType.BC7600NRCS,BloodMode.BodyFluid,"CD")
        };

        /// <summary>
        /// BC-6000系列（不带CRP）,进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc6000SerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC6000,BloodMode.WholeBlood,"C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC6000,BloodMode.TinyWholeBlood,"C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC6000,BloodMode.Prediluent,"C","CD"),                
            new InstrumentModeCombine(InstrumentType.BC6000,BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.WholeBlood,"C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.TinyWholeBlood,"C", "CD"),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.Prediluent,"C","CD"),                
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.BC6000Plus,BloodMode.WholeBlood,"C","CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6000Plus,BloodMode.TinyWholeBlood,"C","CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6000Plus,BloodMode.Prediluent,"C","CD","CR", "CDR", "R"),
            new InstrumentModeCombine(InstrumentType.BC6000Plus,BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.BC6100Plus,BloodMode.WholeBlood,"C","CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6100Plus,BloodMode.TinyWholeBlood,"C","CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6100Plus,BloodMode.Prediluent,"C","CD","CR", "CDR", "R"),
            new InstrumentModeCombine(InstrumentType.BC6100Plus,BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.WholeBlood,"C","CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.TinyWholeBlood,"C","CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.Prediluent,"C","CD","CR", "CDR", "R"),
            new InstrumentModeCombine(InstrumentType.BC6200,BloodMode.BodyFluid, "CD"),
        };

        /// <summary>
        /// BC-6000Plus系列,进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc6800PlusEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.BC6800Plus,BloodMode.WholeBlood,"C", "CD","CR", "CDR", "R","CR8X","CDR8X" ),
            new InstrumentModeCombine(InstrumentType.BC6800Plus,BloodMode.Prediluent,"C","CD","CR", "CDR", "R"),
            new InstrumentModeCombine(InstrumentType.BC6800Plus,BloodMode.BodyFluid, "CD"),
        };

        /// <summary>
        /// BC-6800系列,进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] Bc6800SerialEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.InternalBC6800,BloodMode.WholeBlood,"C","CD","CR", "CN", "CDR", "CDN", "CDNR", "R"),
            new InstrumentModeCombine(InstrumentType.InternalBC6800,BloodMode.Prediluent,"C","CD","CR", "CN", "CDR", "CDN", "CDNR", "R"),
            new InstrumentModeCombine(InstrumentType.InternalBC6800,BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.InternationalBC6800,BloodMode.WholeBlood,"C","CD","CR", "CN", "CDR", "CDN", "CDNR", "R"),
            new InstrumentModeCombine(InstrumentType.InternationalBC6800,BloodMode.Prediluent,"C","CD","CR", "CN", "CDR", "CDN", "CDNR", "R"),
            new InstrumentModeCombine(InstrumentType.InternationalBC6800,BloodMode.BodyFluid, "CD"),
            new InstrumentModeCombine(InstrumentType.BC6900,BloodMode.WholeBlood,"C","CD","CR","CN", "CDR", "CDN", "CDNR", "R"),
            new InstrumentModeCombine(InstrumentType.BC6900,BloodMode.Prediluent,"C","CD","CR","CN","CDR", "CDN", "CDNR", "R"),
            new InstrumentModeCombine(InstrumentType.BC6900,BloodMode.BodyFluid, "CD")
        };

        /// <summary>
        /// CRP-M100进样模式与分析模式组合设置
        /// </summary>
        public static InstrumentModeCombine[] CrpM100Entries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.CRP,BloodMode.WholeBlood, "CRP"),
        };

        /// <summary>
        /// A1c设备参数设置
        /// </summary>
        public static InstrumentModeCombine[] A1cEntries = new InstrumentModeCombine[]
        {
            new InstrumentModeCombine(InstrumentType.H50,BloodMode.WholeBlood,"A1C_S","A1C_E","A1C_V"),
            new InstrumentModeCombine(InstrumentType.H50,BloodMode.Prediluent,"A1C_S","A1C_E","A1C_V"),
        };
    }
}
