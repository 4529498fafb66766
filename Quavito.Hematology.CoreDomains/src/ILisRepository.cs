/*
 * Declares storage for LIS entities and their orders, with events raised for added, updated and
 * deleted LIS records.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILisRepository
    {
        event EventHandler<LisRepositoryEventArgs> LisAdded;

        event EventHandler<LisRepositoryEventArgs> LisUpdated;

        event EventHandler<LisRepositoryEventArgs> LisDeleted;

        bool Add(ILis lis);

        ILis[] QueryAll();

        bool Update(ILis lis);

        ILis Query(object id);

        bool AddOrder(ILis lis, IOrder order);

        bool UpdateOrder(ILis lis, IOrder order);

        /// <summary>
        /// Removes a LIS's orders that fall outside the given keep day and returns a success flag.
        /// </summary>
        bool DeleteOutOfDateOrders(ILis lis, LisOrderKeepDay day);
    }
}
