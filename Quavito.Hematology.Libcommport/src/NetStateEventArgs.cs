/*
 * Wraps a native network-state value in an EventArgs so it can be raised through a .NET event.
 * ParamAttribute is an empty marker that may be applied only to fields.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.Libcommport
{
    [AttributeUsage(AttributeTargets.Field)]
    class ParamAttribute : Attribute
    {
        public ParamAttribute()
        {
        }
    }
    public class NetStateEventArgs : EventArgs
    {
        private CommportGenericNativeDefine.NetStateEvt netState;

        internal NetStateEventArgs(CommportGenericNativeDefine.NetStateEvt srcState)
        {
            this.netState = srcState;
        }

        public CommportGenericNativeDefine.NetStateEvt NetState
        {
            get { return this.netState; }
        }

        /// <summary>
        /// The state is formatted with {0}, so the text depends on NetStateEvt's own ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "NetStateEventArgs(netState={0})", this.netState);
        }
    }
}
