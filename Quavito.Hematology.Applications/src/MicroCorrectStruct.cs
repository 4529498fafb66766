/*
 * Data contract that carries a MicroCorrectSeries together with its list of parameter models as
 * one value for transfer over WCF.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
   public struct MicroCorrectStruct
    {
       [DataMember]
       public Quavito.Hematology.CommonTypes.MicroCorrectSeries series;
       [DataMember]
       public List<ParamModel> microParams;
    }
}
