/*
 * Holds two capability flags for a field of InstrumentType, read by
 * InstrumentTypeHelper.IsSupportDispatch and IsSupportSyncQCControlStatus. With no constructor
 * parameters, the flags are set as named arguments and stay false when omitted.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentAttribute : Attribute
    {
        private bool isSupportDispatch = false;
        private bool isSupportSyncQCControlStatus = false;

        public bool IsSupportDispatch
        {
            get { return isSupportDispatch; }
            set { isSupportDispatch = value; }
        }

        public bool IsSupportSyncQCControlStatus
        {
            get { return isSupportSyncQCControlStatus; }
            set { isSupportSyncQCControlStatus = value; }
        }
    }
}
