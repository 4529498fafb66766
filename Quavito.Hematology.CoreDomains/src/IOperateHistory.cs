/*
 * Declares an operation history record with a type, a time and details of an invalid sample ID
 * change.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IOperateHistory: IEntityObjectRoot<string>
    {
        OperateHistoryType Type { get; }

        DateTime Time { get; }

        ModifyInvalidSampleIDHistoryInfo ModifyInvalidSampleIDInfo { get; }

        /// <summary>
        /// Checks the record's origin against a list of instrument serial numbers.
        /// </summary>
        bool IsFromSpecifiedInstruments(IList<string> instrumentSerialNos);
    }
}
