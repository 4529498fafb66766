/*
 * Immutable value that pairs a print error code with a details string, plus a ready-made Ok value
 * whose details are empty. Equality compares both the code and the details, while the hash uses
 * only the code, so equal values always share a hash.
 */
using System;
using System.Globalization;

namespace PrintPlatform.PrintFun
{
    public struct PrintErrorInfo : IEquatable<PrintErrorInfo>
    {
        private PrintErrorCode code;
        private string details;

        public PrintErrorInfo(PrintErrorCode srcCode, string srcDetails)
        {
            code = srcCode;
            details = srcDetails;
        }

        public static PrintErrorInfo Ok
        {
            get
            {
                // A new value is built on each access, and it equals any other Ok value because
                // both fields match.
                return new PrintErrorInfo(PrintErrorCode.Ok, string.Empty);
            }
        }

        public PrintErrorCode Code
        {
            get
            {
                return code;
            }
        }

        public string Details
        {
            get
            {
                return details;
            }
        }

        #region IEquatable<PrintErrorInfo> 成员

        public bool Equals(PrintErrorInfo other)
        {
            // The static string.Equals lets null details compare without throwing; null and empty
            // details are not equal.
            return code == other.code && string.Equals(details, other.details);
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj is PrintErrorInfo)
            {
                return Equals((PrintErrorInfo)obj);
            }
            else
            {
                // Any other object, including null, falls through to ValueType.Equals, which
                // returns false because the type differs.
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Values with the same code but different details get the same hash, which is allowed
            // because equality still checks the details.
            return (int)code;
        }

        public override string ToString()
        {
            // The current culture is used for formatting, and null details print as empty.
            return (string.Format(CultureInfo.CurrentCulture, "PrintErrorInfo(code={0}, details={1})", code, details));
        }
    }
}
