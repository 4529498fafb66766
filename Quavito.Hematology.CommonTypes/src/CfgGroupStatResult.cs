/*
 * Holds a configuration group name with a count that starts at zero; both Name and Count have
 * public setters, so callers can accumulate into Count.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    public class CfgGroupStatResult
    {
        #region ctor

        public CfgGroupStatResult(String name)
        {
            Name = name;
            Count = 0;
        }

        #endregion

        #region Parameter

        /// <summary>
        /// 分组名称。
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 某分组的数量。
        /// </summary>
        public long Count { get; set; }

        #endregion
    }
}
