/*
 * A List of IUpgradable steps with the standard List constructors. The copy constructor copies
 * references, so both lists hold the same step objects.
 */
namespace Quavito.Hematology.ConfigService
{
    using System.Collections.Generic;

    [System.Serializable]
	public class UpgradeHandleCollection : List<IUpgradable>
	{
		#region Constructors

        public UpgradeHandleCollection()
            : base()
        {

        }

        public UpgradeHandleCollection(UpgradeHandleCollection collection)
            : base(collection)
        {

        }

        public UpgradeHandleCollection(int capacity)
            : base(capacity)
        {

        }
        #endregion Constructors
    }
}
