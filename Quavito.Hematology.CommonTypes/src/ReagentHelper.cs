/*
 * Looks up reagent types by group and by unit, using attribute data declared on the ReagentType
 * members. ReagentAttribute attaches a unit and zero or more groups to a field. The helper reads
 * these attributes once into a static dictionary, and both query methods work only from that
 * dictionary. NativeDataTransConvertReagentTypeAttribute pairs a field with a reagent type value
 * from DataTransNativeMethods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Collections;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class ReagentAttribute : Attribute
    {
     
        /// <summary>
        /// If no groups are passed, the marked type is returned by no GetReagentTypes call.
        /// </summary>
        public ReagentAttribute(ReagentUnit unit, params Group[] srcGroup)    {      
            this.unit = unit; 
            this.group = srcGroup;
        }
          
        public Group[] Group { get { return this.group; } }

        public ReagentUnit Unit
        {
            get
            {
                return this.unit;
            }
        }
        Group[] group;
        ReagentUnit unit;
    }
    //reagent type conversion description
    class NativeDataTransConvertReagentTypeAttribute : Attribute
    {
        public NativeDataTransConvertReagentTypeAttribute(
            Quavito.Hematology.Libcommport.DataTransNativeMethods.ReagentType srcNativeType)
        {
            this.nativeType = srcNativeType;
        }
        public Quavito.Hematology.Libcommport.DataTransNativeMethods.ReagentType NativeType
        {
            get
            {
                return this.nativeType;
            }
        }
        Quavito.Hematology.Libcommport.DataTransNativeMethods.ReagentType nativeType;

    }
    #region Declaration of Data Descriptions

    public static class ReagentHelper
    {
        /// <summary>
        /// Built once on the class's first use. A reagent type that is not in this dictionary is
        /// invisible to both methods below.
        /// </summary>
        static Dictionary<ReagentType, ReagentAttribute> attributes = ReflectionHelper.ReadStaticAttributes<ReagentType, ReagentAttribute>(typeof(ReagentType));
                
        /// <summary>
        /// Returns a new list on each call, in the dictionary's key order, holding every type whose
        /// attribute lists the group.
        /// </summary>
        public static IList<ReagentType> GetReagentTypes(Group group)
        {
            return (from k in attributes.Keys
                    where attributes[k].Group.Contains<Group>(@group)
                    select k).ToList<ReagentType>();
        }

        public static Dictionary<ReagentType, string> GetReagentUnitDic()
        {
            Dictionary<ReagentType, string> ret = new Dictionary<ReagentType, string>();
            foreach (ReagentType regType in attributes.Keys)
            {
                // Only Ml and Portion get an entry, so a type with any other unit is left out of
                // the result. The Portion label is fetched from the resource manager on each call.
                if (ReagentUnit.Ml == attributes[regType].Unit)
                {
                    ret.Add(regType, "ml");
                }
                else if (ReagentUnit.Portion == attributes[regType].Unit)
                {
                    ret.Add(regType, ResManager.GetStrOrId("IDS_REAGENT_UNIT_PORTION"));
                }

            }
            return ret;
        }
    }


    #endregion Declaration of Data Descriptions
}
