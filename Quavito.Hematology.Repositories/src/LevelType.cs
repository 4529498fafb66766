/*
 * Internal level kinds: analyzer, control device and IVD, numbered from zero.
 */
namespace Quavito.Hematology.Repositories
{
    internal enum LevelType
    {
        Analyzer = 0,
        ControlDevice = 1,
        IVD = 2,
    }
}
