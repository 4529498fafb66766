namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// item type helpler
    /// </summary>
    public static class ItemTypeHelper
    {
        /// <summary>
        /// key----item type
        /// value----supportManualReviseItemAttribute
        /// </summary>
        private static Dictionary<ItemType, SupportManualReviseItemAttribute> supportManualReviseItemAttribute =
            ReflectionHelper.ReadStaticAttributes<ItemType, SupportManualReviseItemAttribute>(typeof(ItemType));

        /// <summary>
        /// Support to manual revise or not.
        /// </summary>
        /// <param name="itemType">Item type</param>
        /// <returns>Support or not</returns>
        public static bool CheckSupportManualReviseItem(ItemType itemType)
        {
            // Item types without the attribute count as not supported. Callers cannot tell an
            // explicit false from a missing attribute.
            if (!supportManualReviseItemAttribute.ContainsKey(itemType))
            {
                return false;
            }

            // The dictionary is filled once when the type loads, so the lookup does no reflection
            // per call.
            return supportManualReviseItemAttribute[itemType].SupportManualReviseItem;
        }
    }
}
