using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Host main representation repository
    /// </summary>
    public interface ISpecialistRepository
    {
        bool Add(ISpecialist specialist);

        /// <summary>
        /// Returns IEnumerable, so a caller that needs a fixed snapshot should materialize it.
        /// </summary>
        IEnumerable<ISpecialist> QueryAll();

        /// <summary>
        /// UpdateStat below persists only the statistics; this method is for the specialist as a
        /// whole.
        /// </summary>
        bool Update(ISpecialist specialist);

        /// <summary>
        /// Remove
        /// </summary>
        bool Delete(ISpecialist specialist);

        /// <summary>
        /// Update stat
        /// </summary>
        bool UpdateStat(ISpecialist specialist);
    }
}
