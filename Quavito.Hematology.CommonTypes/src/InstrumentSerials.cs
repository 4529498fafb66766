/*
 * Builds a fixed tree of named instrument groups at type initialization and offers lookups over
 * it; each group is an InstrumentSerial whose membership test checks its own list and then its
 * children. Static field initializers run in declaration order, so every group must be declared
 * below any group it lists as a child, and allSerials must come after all tagged fields so that
 * reflection sees their built values. GetSerial resolves an alias by scanning allSerials, and
 * SupportReadingMqi combines that lookup with the aliases that carry the MQI attribute.
 */
namespace Quavito.Hematology.CommonTypes
{
    using Quavito.Hematology.Utility;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Marker with no data; only fields tagged with it are gathered into allSerials, so a new group
    /// without it cannot be found through GetSerial.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    class InstrumentSerialAttribute : System.Attribute
    {
        public InstrumentSerialAttribute()
        {
        }
    }

    /// <summary>
    /// All serial instruments.
    /// </summary>
    public static class InstrumentSerials
    {
        /// <summary>
        /// Read once when the class is initialized; only the alias keys are used, and each is
        /// turned into a group at call time by GetSerial, so this field may sit above the group
        /// fields it refers to.
        /// </summary>
        static Dictionary<InstrumentSerialAlias, InstrumentSerialMqiAttribute> readingMqiInstrumentSerials = ReflectionHelper.ReadStaticAttributes<InstrumentSerialAlias, InstrumentSerialMqiAttribute>(typeof(InstrumentSerialAlias));

        #region 血球 系列
        /// <summary>
        /// Group fields start here; a group named as a child further down must already be assigned
        /// at that point, otherwise null would go into the child list and later membership checks
        /// on the parent would throw.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC68Serial = new InstrumentSerial(InstrumentSerialAlias.BC6800, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.InternalBC6800, InstrumentType.InternationalBC6800, InstrumentType.BC6900 });
        /// <summary>
        /// A separate group from bC68Serial, so BC68Serial.HasInstrument(InstrumentType.BC6800Plus)
        /// is false, and BC6800Plus joins SupportReexamSerial while bC68Serial's types do not.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC68PlusSerial = new InstrumentSerial(InstrumentSerialAlias.BC6800Plus, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC6800Plus });

        /// <summary>
        /// bC60NoRetSerial and bC60RetSerial share no type, so each of the five BC6000-family types
        /// falls in exactly one of them.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC60NoRetSerial = new InstrumentSerial(InstrumentSerialAlias.BC6000NoRet, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC6000, InstrumentType.BC6100 });
        [InstrumentSerial]
        static InstrumentSerial bC60RetSerial = new InstrumentSerial(InstrumentSerialAlias.BC6000Ret, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC6000Plus, InstrumentType.BC6100Plus, InstrumentType.BC6200 });
        [InstrumentSerial]
        static InstrumentSerial bC60RVetSerial = new InstrumentSerial(InstrumentSerialAlias.BC60RVet, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC60R_VET });
        [InstrumentSerial]
        static InstrumentSerial bC5000VetSerial = new InstrumentSerial(InstrumentSerialAlias.BC5000Vet, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC5000_VET });
        [InstrumentSerial]
        static InstrumentSerial bC75RVetSerial = new InstrumentSerial(InstrumentSerialAlias.BC75RVet, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC75R_VET });
        /// <summary>
        /// Holds no instruments itself; membership comes only from its two children, so
        /// BC60Serial.HasInstrument(InstrumentType.BC6200) misses on the empty own list, then is
        /// true through bC60RetSerial.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC60Serial = new InstrumentSerial(InstrumentSerialAlias.BC6000, new List<InstrumentSerial>() { bC60NoRetSerial, bC60RetSerial }, new List<InstrumentType>());

        /// <summary>
        /// Its four types are split between bC75NoRetSerial (B and N) and bC75RetSerial (R and NR).
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC75BasicSerial = new InstrumentSerial(InstrumentSerialAlias.BC7500B, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.BC7500B, InstrumentType.BC7500N, InstrumentType.BC7500R, InstrumentType.BC7500NR });
        /// <summary>
        /// Sixteen types; the eight CS types listed here are the whole of bc75csSerial as well.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC75CrpSerial = new InstrumentSerial(InstrumentSerialAlias.BC7500CRP, new List<InstrumentSerial>(),
                                                                new List<InstrumentType>() 
                                                                { 
                                                                    InstrumentType.BC7500CRP, InstrumentType.BC7500NCRP, InstrumentType.BC7500RCRP, InstrumentType.BC7500NRCRP, 
                                                                    InstrumentType.BC7500BCS, InstrumentType.BC7500NCS, InstrumentType.BC7500RCS, InstrumentType.BC7500NRCS, 
                                                                    InstrumentType.BC7300BCRP, InstrumentType.BC7300NCRP, InstrumentType.BC7300RCRP, InstrumentType.BC7300NRCRP, 
                                                                    InstrumentType.BC7300NCS, InstrumentType.BC7300NRCS, InstrumentType.BC7600NCS, InstrumentType.BC7600NRCS
                                                                });
        /// <summary>
        /// Not a child of bC75Serial, yet each of its eight types is also in bC75CrpSerial, so
        /// HasInstrument on bC75Serial is true for them too.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bc75csSerial = new InstrumentSerial(InstrumentSerialAlias.BC7500CS, new List<InstrumentSerial>(),
                                                                   new List<InstrumentType>()
                                                                    { 
                                                                        InstrumentType.BC7500BCS, InstrumentType.BC7500NCS, InstrumentType.BC7500RCS, InstrumentType.BC7500NRCS, 
                                                                        InstrumentType.BC7300NCS, InstrumentType.BC7300NRCS, InstrumentType.BC7600NCS, InstrumentType.BC7600NRCS
                                                                    });

        /// <summary>
        /// Covers twenty types: the four of bC75BasicSerial plus the sixteen of bC75CrpSerial.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC75Serial = new InstrumentSerial(InstrumentSerialAlias.BC7500, new List<InstrumentSerial>(){bC75BasicSerial, bC75CrpSerial}, new List<InstrumentType>());
        /// <summary>
        /// Together with bC75RetSerial this splits the twenty types under bC75Serial into two
        /// disjoint sets of ten; neither group is a child of any other, so a new BC7500-family type
        /// has to be placed in one of them by hand to be classified.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bC75NoRetSerial = new InstrumentSerial(InstrumentSerialAlias.BC7500NotRet, new List<InstrumentSerial>(), 
                                                                       new List<InstrumentType>() 
                                                                        { 
                                                                            InstrumentType.BC7500B, InstrumentType.BC7500CRP, InstrumentType.BC7500N, InstrumentType.BC7500NCRP, 
                                                                            InstrumentType.BC7300BCRP, InstrumentType.BC7300NCRP, InstrumentType.BC7300NCS,
                                                                            InstrumentType.BC7600NCS, 
                                                                            InstrumentType.BC7500BCS, InstrumentType.BC7500NCS
                                                                        });
        [InstrumentSerial]
        static InstrumentSerial bC75RetSerial = new InstrumentSerial(InstrumentSerialAlias.BC7500Ret, new List<InstrumentSerial>(), 
                                                                     new List<InstrumentType>() 
                                                                        { 
                                                                            InstrumentType.BC7500NR, InstrumentType.BC7500NRCRP, InstrumentType.BC7500R, InstrumentType.BC7500RCRP, 
                                                                            InstrumentType.BC7500RCS, InstrumentType.BC7500NRCS, 
                                                                            InstrumentType.BC7300RCRP, InstrumentType.BC7300NRCRP, InstrumentType.BC7300NRCS,
                                                                            InstrumentType.BC7600NRCS 
                                                                        });

        /// <summary>
        /// Its seven children hold 32 type entries in all (3 + 5 + 1 + 1 + 1 + 20 + 1); the
        /// standalone InstrumentType.CRP, H50 and Smear are not among them.
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial bloodRoutineSerial = new InstrumentSerial(InstrumentSerialAlias.BloodRoutine, new List<InstrumentSerial>()
                                                                                        {   bC68Serial, bC60Serial, bC60RVetSerial, bC75RVetSerial, 
                                                                                            bC68PlusSerial, bC75Serial, bC5000VetSerial },
                                                                                        new List<InstrumentType>());
        #endregion

        #region 糖化 系列
        /// <summary>
        /// 糖化所有机型。
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial a1cSerial = new InstrumentSerial(InstrumentSerialAlias.HBA, new List<InstrumentSerial>(), new List<InstrumentType>() { InstrumentType.H50 });
        #endregion

        /// <summary>
        /// 支持重检功能的机型。
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial supportReexamSerial = new InstrumentSerial(InstrumentSerialAlias.SupportReexam,
                                                                  new List<InstrumentSerial>() { bC60Serial, bC68PlusSerial, bC75Serial },
                                                                  new List<InstrumentType>());

        /// <summary>
        /// C-RP所有机型。
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial cRPSerial = new InstrumentSerial(InstrumentSerialAlias.Crp, new List<InstrumentSerial>(),
                                                                     new List<InstrumentType>() 
                                                                        {
                                                                            InstrumentType.CRP, 
                                                                            InstrumentType.BC7500CRP, InstrumentType.BC7500NCRP, InstrumentType.BC7500RCRP, InstrumentType.BC7500NRCRP, 
                                                                            InstrumentType.BC7500BCS, InstrumentType.BC7500NCS, InstrumentType.BC7500RCS, InstrumentType.BC7500NRCS, 
                                                                            InstrumentType.BC7300BCRP, InstrumentType.BC7300NCRP, InstrumentType.BC7300RCRP, InstrumentType.BC7300NRCRP, 
                                                                            InstrumentType.BC7300NCS, InstrumentType.BC7300NRCS, InstrumentType.BC7600NCS, InstrumentType.BC7600NRCS
                                                                        });

        /// <summary>
        /// Smear所有机型。
        /// </summary>
        [InstrumentSerial]
        static InstrumentSerial smearSerial = new InstrumentSerial(InstrumentSerialAlias.Smear, new List<InstrumentSerial>(),
                                                                    new List<InstrumentType>() { InstrumentType.Smear });

        /// <summary>
        /// Read the instrumentserials defined above.
        /// </summary>
        static List<InstrumentSerial> allSerials = ReflectionHelper.ReadStaticAttributes<InstrumentSerial, InstrumentSerialAttribute>(typeof(InstrumentSerials)).Keys.ToList();

        #region Public Properties
        /// <summary>
        /// 获取内部系列的BC6800
        /// </summary>
        public static InstrumentSerial BC68Serial
        {
            // Returns the shared instance, not a copy; the same object is a child of
            // bloodRoutineSerial, and its Children list is handed out as is, so changes made
            // through it show up in every parent.
            get
            {
                return bC68Serial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC6800Plus
        /// </summary>
        public static InstrumentSerial BC68PlusSerial
        {
            get
            {
                return bC68PlusSerial;
            }
        }
        /// <summary>
        /// 获取内部系列的BC6000NoRet
        /// </summary>
        public static InstrumentSerial BC60NoRetSerial
        {
            get
            {
                return bC60NoRetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC6000Ret
        /// </summary>
        public static InstrumentSerial BC60RetSerial
        {
            get
            {
                return bC60RetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC60RVet
        /// </summary>
        public static InstrumentSerial BC60RVetSerial
        {
            get
            {
                return bC60RVetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC5000Vet
        /// </summary>
        public static InstrumentSerial BC5000VetSerial
        {
            get
            {
                return bC5000VetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC75RVet
        /// </summary>
        public static InstrumentSerial BC75RVetSerial
        {
            get
            {
                return bC75RVetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC7500NoRet
        /// </summary>
        public static InstrumentSerial BC75NoRetSerial
        {
            get
            {
                return bC75NoRetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC7500Ret
        /// </summary>
        public static InstrumentSerial BC75RetSerial
        {
            get
            {
                return bC75RetSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的BC6000
        /// </summary>
        public static InstrumentSerial BC60Serial
        {
            get
            {
                return bC60Serial;
            }
        }

        /// <summary>
        /// 获取内部系列的BloodRoutine
        /// </summary>
        public static InstrumentSerial BloodRoutineSerial
        {
            get
            {
                return bloodRoutineSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的CRP
        /// </summary>
        public static InstrumentSerial CRPSerial
        {
            // This group holds InstrumentType.CRP plus the same sixteen types as bC75CrpSerial,
            // written out again rather than referring to that group, so a type added to one list
            // is not seen by the other.
            get
            {
                return cRPSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的Smear
        /// </summary>
        public static InstrumentSerial SmearSerial
        {
            // A single-type group that no other group includes, so Smear is outside
            // BloodRoutineSerial and SupportReexamSerial.
            get
            {
                return smearSerial;
            }
        }

        /// <summary>
        /// 获取内部系列的支持仪器重检的仪器
        /// </summary>
        public static InstrumentSerial SupportReexamSerial
        {
            // Draws on bC60Serial, bC68PlusSerial and bC75Serial only:
            // HasInstrument(InstrumentType.BC6200) is true through bC60RetSerial, while
            // InstrumentType.BC6900, which sits in bC68Serial, gives false.
            get
            {
                return supportReexamSerial;
            }
        }

        /// <summary>
        /// retrive BC7500
        /// </summary>
        public static InstrumentSerial BC75Serial
        {
            get
            {
                return bC75Serial;
            }
        }

        /// <summary>
        /// Retrieve BC7500B
        /// </summary>
        public static InstrumentSerial BC75BasicSerial
        {
            get
            {
                return bC75BasicSerial;
            }
        }

        /// <summary>
        /// Retrieve BC7500CRP
        /// </summary>
        public static InstrumentSerial BC75CrpSerial
        {
            get
            {
                return bC75CrpSerial;
            }
        }

        /// <summary>
        /// Retrieve BC7500CS
        /// </summary>
        public static InstrumentSerial BC75CSSerial
        {
            get
            {
                return bc75csSerial;
            }
        }

        /// <summary>
        /// Retrieve HbA1c
        /// </summary>
        public static InstrumentSerial A1cSerial
        {
            // Holds only H50 and is no child of any group, so H50 is outside BloodRoutineSerial.
            get
            {
                return a1cSerial;
            }
        }

        /// <summary>
        /// Judge whether the serial support getting mqi data.
        /// </summary>
        public static bool SupportReadingMqi(this InstrumentType instrument)
        {
            // True when any alias marked with InstrumentSerialMqiAttribute resolves to a group
            // holding the instrument directly or through children. Each alias costs one linear
            // GetSerial scan per call, and its result is used without a null check, so every
            // marked alias needs a tagged group here.
            return readingMqiInstrumentSerials.Keys.Any(k => k.GetSerial().HasInstrument(instrument));
        }

        /// <summary>
        /// Return InstrumentSerial class by InstrumentSerialAlias
        /// </summary>
        public static InstrumentSerial GetSerial(this InstrumentSerialAlias alias)
        {
            // Linear scan of allSerials that returns null for an alias with no tagged group; each
            // group here carries its own alias, so the first match is the only one.
            return allSerials.FirstOrDefault(s => s.Alias == alias);
        }
        #endregion
    }
}
