/*
 * Internal categories Custom, MicroCheck, Instrument and Morphology, numbered from zero.
 */
namespace Quavito.Hematology.Repositories
{
    internal enum ParamObjsType
    {
        Custom = 0,
        MicroCheck = 1,
        Instrument = 2,
        Morphology = 3,
    }
}
