/*
 * Carries the reason, the exception and the static-call flag for a NetBreak event raised by
 * ServiceConnection. All three are fixed at construction and exposed read-only.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.LabXpertServices {
    public class ServiceConnectionNetBreakEventArgs : EventArgs {
        private NetBreakReason reason;
        private Exception error;
        private bool isStaticCall;

        public ServiceConnectionNetBreakEventArgs(NetBreakReason srcReason, Exception srcError, bool srcIsStaticCall) {
            this.reason = srcReason;
            this.error = srcError;
            this.isStaticCall = srcIsStaticCall;
        }

        public NetBreakReason Reason {
            get {
                return this.reason;
            }
        }

        public Exception Error {
            get {
                return this.error;
            }
        }

        public bool IsStaticCall {
            get {
                return this.isStaticCall;
            }
        }

        /// <summary>
        /// The text shows only error and isStaticCall, formatted with the current culture.
        /// </summary>
        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture, "ServiceConnectionNetBreakEventArgs(error={0}, isStaticCall={1})"
                , this.error, isStaticCall);
        }
    }
}
