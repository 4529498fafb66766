/*
 * Event argument types for the LIS proxy. One reports an arriving order with its value, creation
 * time and file path; the other reports a change of connection state. Handled on
 * OrderArrivedEventArgs is the only publicly settable property, so subscribers can flag the order
 * while the other values are fixed by the constructor or internal code. Each type lists its fields
 * in ToString using the current culture.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.LisServicePlatform
{
    public class OrderArrivedEventArgs : EventArgs
    {
        private bool handled;
        private object orderValue;
        private DateTime orderCreateTime;

        /// <summary>
        /// Starts false on construction and is the only property a subscriber can change.
        /// </summary>
        public bool Handled
        {
            get
            {
                return this.handled;
            }
            set
            {
                this.handled = value;
            }
        }

        public object OrderValue
        {
            get
            {
                return this.orderValue;
            }
            internal set
            {
                this.orderValue = value;
            }
        }

        public DateTime OrderCreateTime
        {
            get
            {
                return this.orderCreateTime;
            }
            internal set
            {
                this.orderCreateTime = value;
            }
        }

        public string OrderFilePath
        {
            get
            {
                return orderFilePath;
            }
            internal set
            {
                orderFilePath = value;
            }
        }

        /// <summary>
        /// The empty default is always replaced by the constructor argument, which may itself be
        /// null.
        /// </summary>
        private string orderFilePath = string.Empty;

        public OrderArrivedEventArgs(object orderValue, DateTime createTime, string orderFilePath)
        {
            this.handled = false;
            this.orderValue = orderValue;
            this.orderCreateTime = createTime;
            this.orderFilePath = orderFilePath;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "OrderArrivedEventArgs(handled = {0} orderValue = {1} createTime is{2})",
                this.handled, this.orderValue, this.orderCreateTime);
        }
    }

    public class LisProxyConnectionStateChangedEventArgs : EventArgs
    {
        private bool causedByBreakSignal;
        private bool isConnectedOld;
        private bool isConnected;

        /// <summary>
        /// Captures the connection state before and after the change, and whether a break signal
        /// caused it. All three values are fixed at construction.
        /// </summary>
        public LisProxyConnectionStateChangedEventArgs(bool srcCausedByBreakSignal, bool srcIsConnectedOld, bool srcIsConnected)
        {
            this.causedByBreakSignal = srcCausedByBreakSignal;
            this.isConnectedOld = srcIsConnectedOld;
            this.isConnected = srcIsConnected;
        }

        public bool CausedByBreakSignal
        {
            get
            {
                return this.causedByBreakSignal;
            }
        }

        public bool IsOldConnectionBreak
        {
            get
            {
                return this.isConnectedOld;
            }
        }

        public bool IsConnectedOld
        {
            get
            {
                return this.isConnectedOld;
            }
        }

        public bool IsConnected
        {
            get
            {
                return this.isConnected;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "LisProxyConnectionStateChangedEventArgs(causedByBreakSignal={0}, isConnectedOld={1}, isConnected={2})",
                this.causedByBreakSignal, this.isConnectedOld, this.isConnected);
        }
    }
}
