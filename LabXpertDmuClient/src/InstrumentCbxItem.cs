/*
 * Bundles a display name, an instrument type and a second name string into one read-only item
 * whose text form is the display name, so the type and the second name travel with what is shown.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class InstrumentCbxItem
    {
        private string itemName = string.Empty;
        private InstrumentType instrumentType;
        private string nameIDS = string.Empty;
        /// <summary>
        /// Stores the arguments as given with no checks, so a null name replaces the empty-string
        /// default.
        /// </summary>
        public InstrumentCbxItem(string name, InstrumentType instrumentType, string nameIDS)
        {
            this.itemName = name;
            this.instrumentType = instrumentType;
            this.nameIDS = nameIDS;
        }

        public string ItemName
        {
            get
            {
                return this.itemName;
            }
        }

        public InstrumentType InstrumentType
        {
            get
            {
                return this.instrumentType;
            }
        }

        public string NameIDS
        {
            get
            {
                return nameIDS;
            }
        }

        /// <summary>
        /// Anything that renders the item as text shows only the display name.
        /// </summary>
        public override string ToString()
        {
            return itemName;
        }
    }
}
