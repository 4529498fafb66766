using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// an interface defines the query the lis order sample debug support
    /// </summary>
    public interface IQueryLisDebug
    {
        /// <summary>
        /// Query the Lis Order information
        /// </summary>
        /// <param name="sampleId">sampleId</param>
        /// <param name="type">operator type</param>
        /// <param name="createTime">create time</param>
        /// <returns>return sample order information</returns>
        string Query(string sampleId, ItemType type, DateTime createTime);
    }
}
