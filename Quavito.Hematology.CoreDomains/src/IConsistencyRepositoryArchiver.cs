/*
 * Declares archiving of consistency data per ConsistencyGroupLoaction up to an end DateTime. Each
 * location's repository can be fetched as ConsistencyArchive or deleted, and ArchiveFinished
 * carries plain EventArgs.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencyRepositoryArchiver
    {
        event EventHandler<EventArgs> ArchiveFinished;

        bool Archive(ConsistencyGroupLoaction groupLocation, DateTime endDateTime);

        bool DeleteRepository(ConsistencyGroupLoaction groupLocation);

        ConsistencyArchive GetRepository(ConsistencyGroupLoaction groupLocation);

        List<ConsistencyGroupLoaction> GetAllGroupLocation();
    }
}
