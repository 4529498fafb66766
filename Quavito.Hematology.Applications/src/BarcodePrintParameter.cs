/*
 * Holds a barcode print size as a data-contract object with Height and Width members. The fields
 * start at 100 and 200, so an instance built with the parameterless constructor already carries
 * the default size.
 */
using Quavito.Hematology.ConfigService;
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://lab-suite.example/")]
    public class BarcodePrintParameter
    {
        private int height = 100;

        private int width = 200;

        public BarcodePrintParameter()
        {
        }

        [DataMember]
        public int Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        [DataMember]
        public int Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        /// <summary>
        /// Builds a new instance on every read, so a caller that changes the returned object never
        /// alters what later callers get.
        /// </summary>
        public static BarcodePrintParameter Default
        {
            get
            {
                var barParameter =  new BarcodePrintParameter
                {
                    Width = 200,
                    Height = 100
                };

                return barParameter;
            }
        }
    }
}
