/*
 * Exposes one shared instance through Instance, whose CheckAndUpgrade returns true for any group
 * location.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    public class ConsistencyArchiveUpgrader
    {
        public static ConsistencyArchiveUpgrader Instance
        {
            get
            {
                return instance;
            }
        }

        private static ConsistencyArchiveUpgrader instance = new ConsistencyArchiveUpgrader();

        private ConsistencyArchiveUpgrader()
        { }

        public bool CheckAndUpgrade(ConsistencyGroupLoaction groupLocation)
        {
            return true;
        }
    }
}
