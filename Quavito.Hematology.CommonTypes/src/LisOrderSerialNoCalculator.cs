namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Lis order serial no calculator.
    /// </summary>
    public class LisOrderSerialNoCalculator
    {
        /// <summary>
        /// One instance is created eagerly and shared. The class holds no state, so every caller
        /// gets the same results from it.
        /// </summary>
        private static LisOrderSerialNoCalculator instance = new LisOrderSerialNoCalculator();

        /// <summary>
        /// Prevents a default instance of the <see cref="LisOrderSerialNoCalculator"/> class from being created.
        /// </summary>
        private LisOrderSerialNoCalculator()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static LisOrderSerialNoCalculator Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Calculates the lis order serial no.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="partSpecifications">The part specifications.</param>
        /// <returns>The lis order serial no.</returns>
        public string CalculateLisOrderSerialNo(ILisOrderSierlNoParameter parameter, IList<LisOrderSerialNoPartSpecification> partSpecifications)
        {
            if (parameter == null || partSpecifications == null)
            {
                // Null input gives an empty serial number instead of throwing.
                return string.Empty;
            }

            // Parts are joined in list order with no separator. An empty list gives an empty
            // string, and parts of type None add nothing.
            return string.Join(string.Empty, partSpecifications.Select(p => this.CalculateLisOrderSerialNoPart(parameter, p)));
        }

        private string CalculateLisOrderSerialNoPart(ILisOrderSierlNoParameter parameter, LisOrderSerialNoPartSpecification partSpecification)
        {
            switch (partSpecification.Type)
            {
                case LisOrderSerialNoPartSpecificationType.RackTubeSum:
                    return this.CalculateRackTubeSum(parameter, partSpecification);
                case LisOrderSerialNoPartSpecificationType.None:
                default:
                    return string.Empty;
            }
        }

        private string CalculateRackTubeSum(ILisOrderSierlNoParameter parameter, LisOrderSerialNoPartSpecification specification)
        {
            var rackID = (parameter == null) ? null : parameter.RackID;
            var tubeID = (parameter == null) ? null : parameter.TubeID;
            if (specification == null || !rackID.HasValue || !tubeID.HasValue)
            {
                // A missing rack or tube number gives an empty part instead of a partial number.
                return string.Empty;
            }

            // Example: rack 3, start rack 1, tube 5 gives (3 - 1) * 10 + 5 = 25. A rack below the
            // start rack gives a negative value, e.g. rack 1, start 2, tube 5 gives -5.
            int result = (rackID.Value - specification.StartRackID) * 10 + tubeID.Value;
            // Invariant culture keeps the digits and minus sign the same on every machine.
            return result.ToString(CultureInfo.InvariantCulture);
        }
    }
}
