/*
 * Enumerates reagent kinds as fixed integers from 0 to 56, plus REAGENTTYPE_INVALID at -1, and
 * attaches metadata to each real member through attributes. Every member from 0 upward carries the
 * same four attributes. The first pairs it with the same-named member of
 * DataTransNativeMethods.ReagentType. EnumMember makes it part of the data contract. Reagent gives
 * a ReagentUnit and the Group values it belongs to, and DisplayIds gives a string key. Members
 * come in blocks that share a name prefix. The order of attributes on a member varies and has no
 * effect in C#.
 */
using Quavito.Hematology.Libcommport;
using System.Runtime.Serialization;
using Enum = System.Enum;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// The contract namespace is part of this enum's serialized identity, so both sides of a
    /// data-contract exchange must use the same string. Each EnumMember has no Value, so members
    /// travel by name, and renaming a member changes the serialized form even if its number stays
    /// the same.
    /// </summary>
    [DataContract(Namespace = "http://labdata.example/")]

    public enum ReagentType
    {
        /// <summary>
        /// This member carries no EnumMember, Reagent, DisplayIds or native mapping, so it has no
        /// unit, group or display key. It also sits outside the data contract, and
        /// DataContractSerializer throws if asked to write it. An unassigned ReagentType field
        /// holds 0, which is REAGENTTYPE_DILUENT_DR, not this value.
        /// </summary>
        REAGENTTYPE_INVALID = -1,
        /// <summary>
        /// Explicit values run without gaps from 0 here to 56 at the end. The native attribute
        /// names a member of DataTransNativeMethods.ReagentType, so adding a member here needs a
        /// matching member there for the attribute to compile.
        /// </summary>
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_DILUENT_DR)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_SETUP_REAGENT_DILUENT_DR")]
        REAGENTTYPE_DILUENT_DR = 0,
        [DisplayIds("IDS_SETUP_REAGENT_DILUENT_DS")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_DILUENT_DS)]
        [EnumMember]
        REAGENTTYPE_DILUENT_DS = 1,
        /// <summary>
        /// Members 0 to 8 each use their own display key with the IDS_SETUP_REAGENT prefix. All of
        /// them are counted in millilitres and have BloodRoutine as their only group.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_LB")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_LYSE_LB)]
        [EnumMember]
        REAGENTTYPE_LYSE_LB = 2,
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_LD")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_LYSE_LD)]
        [EnumMember]
        REAGENTTYPE_LYSE_LD = 3,
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_LH")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_LYSE_LH)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        REAGENTTYPE_LYSE_LH = 4,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_LYSE_LN)]
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_LN")]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_LYSE_LN = 5,
        /// <summary>
        /// Members 6 to 8 end the first unprefixed block. The 6000, 6800PLUS and 6200 blocks repeat
        /// the same dye suffixes FD, FN and FR, each with their own display keys.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_SETUP_REAGENT_DYE_FD")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_DYE_FD)]
        [EnumMember]
        REAGENTTYPE_DYE_FD = 6,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_DYE_FN)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [DisplayIds("IDS_SETUP_REAGENT_DYE_FN")]
        REAGENTTYPE_DYE_FN = 7,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_DYE_FR)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [DisplayIds("IDS_SETUP_REAGENT_DYE_FR")]
        REAGENTTYPE_DYE_FR = 8,
        /// <summary>
        /// Members 9 to 12 carry only Group.Crp. The other members that list Crp are 16, 29, 33,
        /// 39, 41 and 45.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.Crp })]
        [DisplayIds("IDS_SETUP_REAGENT_DILUENT_CRP_DS")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_CRP_DILUENT_DS)]
        [EnumMember]
        REAGENTTYPE_CRP_DILUENT_DS = 9,
        /// <summary>
        /// Its display key IDS_SETUP_REAGENT_LYSE_CRP_LC is also used by
        /// REAGENTTYPE_7500CRP_LYSE_LC (33), so the two members resolve to the same display key.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.Crp })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_CRP_LYSE_LC)]
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_CRP_LC")]
        REAGENTTYPE_CRP_LYSE_LC = 10,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.Crp })]
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_CRP_LATEX")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_CRP_LATEX)]
        [EnumMember]
        REAGENTTYPE_CRP_LATEX = 11,
        /// <summary>
        /// The display key here is IDS_SETUP_REAGENT_CLEANER_M, which does not follow the member's
        /// own name. A search for a key built from the member name will not find it.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.Crp })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_CRP_CLEANWATER)]
        [DisplayIds("IDS_SETUP_REAGENT_CLEANER_M")]
        REAGENTTYPE_CRP_CLEANWATER = 12,
        /// <summary>
        /// Members 13 to 20 form the block with the 6000 prefix and IDS_REAGENT_6000 display keys.
        /// Its LB and FB members sit apart at 51 and 52, so the block is not contiguous.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6000_DILUENT_DR")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_DR)]
        [EnumMember]
        REAGENTTYPE_6000_DR = 13,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_LD)]
        [DisplayIds("IDS_REAGENT_6000_LYSE_LD")]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_6000_LD = 14,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6000_LYSE_LN")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_LN)]
        [EnumMember]
        REAGENTTYPE_6000_LN = 15,
        /// <summary>
        /// Unlike its neighbours, this member lists three groups: BloodRoutine, Crp and SAA.
        /// REAGENTTYPE_7500CRP_DILUENT_DS (39) and REAGENTTYPE_6200_LYSE_LH (45) carry the same
        /// three-group list.
        /// </summary>
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_LH)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine, Group.Crp, Group.SAA })]
        [EnumMember]
        [DisplayIds("IDS_REAGENT_6000_LYSE_LH")]
        REAGENTTYPE_6000_LH = 16,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_FD)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [DisplayIds("IDS_REAGENT_6000_DYE_FD")]
        REAGENTTYPE_6000_FD = 17,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6000_DYE_FN")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_FN)]
        [EnumMember]
        REAGENTTYPE_6000_FN = 18,
        [DisplayIds("IDS_REAGENT_6000_DYE_FR")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_FR)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_6000_FR = 19,
        /// <summary>
        /// The display key IDS_REAGENT_6000_DILUENT_DS is shared by three members: this one,
        /// 6800PLUS_DS (28) and 7500CRP_DILUENT_DS (39).
        /// </summary>
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_DS)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6000_DILUENT_DS")]
        REAGENTTYPE_6000_DS = 20,
        /// <summary>
        /// Members 21 to 28 form the 6800PLUS block. Its display keys use the shorter
        /// IDS_REAGENT_6800P prefix, except for the DS member, which reuses the 6000 key.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_DR)]
        [DisplayIds("IDS_REAGENT_6800P_DILUENT_DR")]
        REAGENTTYPE_6800PLUS_DR = 21,
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6800P_LYSE_LD")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_LD)]
        REAGENTTYPE_6800PLUS_LD = 22,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [DisplayIds("IDS_REAGENT_6800P_LYSE_LN")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_LN)]
        REAGENTTYPE_6800PLUS_LN = 23,
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6800P_LYSE_LH")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_LH)]
        REAGENTTYPE_6800PLUS_LH = 24,
        [DisplayIds("IDS_REAGENT_6800P_DYE_FD")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_FD)]
        REAGENTTYPE_6800PLUS_FD = 25,
        [DisplayIds("IDS_REAGENT_6800P_DYE_FN")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_FN)]
        REAGENTTYPE_6800PLUS_FN = 26,
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_6800P_DYE_FR")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_FR)]
        REAGENTTYPE_6800PLUS_FR = 27,
        [DisplayIds("IDS_REAGENT_6000_DILUENT_DS")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6800PLUS_DS)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_6800PLUS_DS = 28,
        /// <summary>
        /// Members 29 to 41 form the 7500CRP block. This first one is the only member whose groups
        /// are exactly BloodRoutine and Crp.
        /// </summary>
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_HGB)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine, Group.Crp })]
        [DisplayIds("IDS_REAGENT_7500CRP_LYSE_SF_A_HGB")]
        REAGENTTYPE_7500CRP_LYSE_SF_A_HGB = 29,
        /// <summary>
        /// The SF_A members between 30 and 38 each list BloodRoutine alone and use display keys
        /// built from their own names.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [DisplayIds("IDS_REAGENT_7500CRP_LYSE_SF_A_BASO")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_BASO)]
        REAGENTTYPE_7500CRP_LYSE_SF_A_BASO = 30,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_WNB)]
        [DisplayIds("IDS_REAGENT_7500CRP_LYSE_SF_A_WNB")]
        REAGENTTYPE_7500CRP_LYSE_SF_A_WNB = 31,
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_LYSE_SF_A_DIFF)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_7500CRP_LYSE_SF_A_DIFF")]
        REAGENTTYPE_7500CRP_LYSE_SF_A_DIFF = 32,
        /// <summary>
        /// This member lists Crp and SAA but not BloodRoutine. It also reuses the CRP_LC display
        /// key of member 10 rather than a key with the 7500CRP prefix.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.Crp, Group.SAA })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_LYSE_LC)]
        [EnumMember]
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_CRP_LC")]
        REAGENTTYPE_7500CRP_LYSE_LC = 33,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_BASO)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_7500CRP_DYE_SF_A_BASO")]
        REAGENTTYPE_7500CRP_DYE_SF_A_BASO = 34,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_WNB)]
        [DisplayIds("IDS_REAGENT_7500CRP_DYE_SF_A_WNB")]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_7500CRP_DYE_SF_A_WNB = 35,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_DIFF)]
        [DisplayIds("IDS_REAGENT_7500CRP_DYE_SF_A_DIFF")]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_7500CRP_DYE_SF_A_DIFF = 36,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_DYE_SF_A_RET)]
        [DisplayIds("IDS_REAGENT_7500CRP_DYE_SF_A_RET")]
        [EnumMember]
        REAGENTTYPE_7500CRP_DYE_SF_A_RET = 37,
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_DILUENT_SF_A_RET)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_REAGENT_7500CRP_DILUENT_SF_A_RET")]
        REAGENTTYPE_7500CRP_DILUENT_SF_A_RET = 38,
        /// <summary>
        /// It carries all three groups, BloodRoutine, Crp and SAA, and reuses the 6000 diluent DS
        /// display key shared with members 20 and 28.
        /// </summary>
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine, Group.Crp, Group.SAA })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_DILUENT_DS)]
        [DisplayIds("IDS_REAGENT_6000_DILUENT_DS")]
        REAGENTTYPE_7500CRP_DILUENT_DS = 39,
        /// <summary>
        /// The probe water member is counted in millilitres and serves BloodRoutine only. It is the
        /// last Ml member of the 7500CRP block before the latex member switches unit.
        /// </summary>
        [DisplayIds("IDS_REAGENT_7500CRP_PROBEWATER")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_PROBEWATER)]
        [EnumMember]
        REAGENTTYPE_7500CRP_PROBEWATER = 40,
        /// <summary>
        /// This is one of only two members counted in ReagentUnit.Portion rather than millilitres;
        /// the other is REAGENTTYPE_SAA_LATEX (56). Its only group is Crp.
        /// </summary>
        [DisplayIds("IDS_SETUP_REAGENT_LYSE_7500CRP_LATEX")]
        [Reagent(ReagentUnit.Portion, new Group[] { Group.Crp })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_7500CRP_LATEX)]
        REAGENTTYPE_7500CRP_LATEX = 41,
        /// <summary>
        /// Members 42 to 50 form the 6200 block. Their display keys put the number before REAGENT
        /// (IDS_6200_REAGENT_...), unlike the 6000 and 6800P keys.
        /// </summary>
        [DisplayIds("IDS_6200_REAGENT_DILUENT_DR")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_DILUENT_DR)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [EnumMember]
        REAGENTTYPE_6200_DILUENT_DR = 42,
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_LYSE_LD)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_6200_REAGENT_LYSE_LD")]
        REAGENTTYPE_6200_LYSE_LD = 43,
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_LYSE_LN)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_6200_REAGENT_LYSE_LN")]
        REAGENTTYPE_6200_LYSE_LN = 44,
        /// <summary>
        /// This is the only 6200 member with more than one group: BloodRoutine, Crp and SAA.
        /// </summary>
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine, Group.Crp, Group.SAA })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_LYSE_LH)]
        [DisplayIds("IDS_6200_REAGENT_LYSE_LH")]
        REAGENTTYPE_6200_LYSE_LH = 45,
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_DYE_FN)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_6200_REAGENT_DYE_FN")]
        REAGENTTYPE_6200_DYE_FN = 46,
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_DYE_FR)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_6200_REAGENT_DYE_FR")]
        REAGENTTYPE_6200_DYE_FR = 47,
        [EnumMember]
        [DisplayIds("IDS_6200_REAGENT_DYE_FD")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_DYE_FD)]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_6200_DYE_FD = 48,
        /// <summary>
        /// The LB and FB members at 49 and 50 have their 6000 counterparts placed right after this
        /// block, at 51 and 52.
        /// </summary>
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [DisplayIds("IDS_6200_REAGENT_LYSE_LB")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_LYSE_LB)]
        REAGENTTYPE_6200_LYSE_LB = 49,
        [DisplayIds("IDS_6200_REAGENT_DYE_FB")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6200_DYE_FB)]
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_6200_DYE_FB = 50,
        /// <summary>
        /// This member is numbered 51 although it belongs with the 6000 members 13 to 20. Code that
        /// treats 13 to 20 as the whole 6000 set leaves out this member and REAGENTTYPE_6000_FB.
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_LB)]
        [DisplayIds("IDS_REAGENT_6000_LYSE_LB")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        REAGENTTYPE_6000_LB = 51,
        [Reagent(ReagentUnit.Ml, new Group[] { Group.BloodRoutine })]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_6000_FB)]
        [DisplayIds("IDS_REAGENT_6000_DYE_FB")]
        [EnumMember]
        REAGENTTYPE_6000_FB = 52,
        /// <summary>
        /// Members 53 to 55 are the only ones tagged with Group.A1c, and all three are counted in
        /// millilitres.
        /// </summary>
        [DisplayIds("IDS_REAGENT_HBA_ELA")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.A1c })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_HBA_ELA)]
        REAGENTTYPE_HBA_ELA = 53,
        [DisplayIds("IDS_REAGENT_HBA_ELB")]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.A1c })]
        [EnumMember]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_HBA_ELB)]
        REAGENTTYPE_HBA_ELB = 54,
        [EnumMember]
        [Reagent(ReagentUnit.Ml, new Group[] { Group.A1c })]
        [DisplayIds("IDS_REAGENT_HBA_HWS")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_HBA_HWS)]
        REAGENTTYPE_HBA_HWS = 55,
        /// <summary>
        /// This is the last member and the highest value, 56. It lists SAA alone and is counted in
        /// Portion units. A new member takes the next free value, 57. It needs all four attributes
        /// to join the contract and get a unit, groups and a display key like the rest.
        /// </summary>
        [Reagent(ReagentUnit.Portion, new Group[] { Group.SAA })]
        [EnumMember]
        [DisplayIds("IDS_SETUP_REAGENT_SAA_LATEX")]
        [NativeDataTransConvertReagentType(DataTransNativeMethods.ReagentType.REAGENTTYPE_SAA_LATEX)]
        REAGENTTYPE_SAA_LATEX = 56,
    }
}
