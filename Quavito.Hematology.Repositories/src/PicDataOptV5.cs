/*
 * Keeps the version-4 layout but runs no upgrade step after a read.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Repositories
{
    class PicDataOptV5 : PicDataOptV4
    {
        protected override void OnReadGraphEnd(GraphData graph)
        {
            return;
        }
    }
}
