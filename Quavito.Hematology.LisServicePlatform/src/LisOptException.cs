/*
 * An exception that carries an LIS error code and a detail object alongside its message.
 * ErrorDetail is never null: a null or empty message, or a null detail, is stored as an empty
 * string. GetObjectData adds both values to the serialization data and writes the code as its
 * integer value.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class LisOptException : Exception
    {
        public LisOptException(LisErrorCode errorCode, string message)
            : base(message)
        {
            this.ErrorCode = errorCode;
            this.ErrorDetail = string.IsNullOrEmpty(message) ? string.Empty : message;
        }

        /// <summary>
        /// The detail's ToString becomes the exception message, while the object itself is kept as
        /// ErrorDetail.
        /// </summary>
        public LisOptException(LisErrorCode errorCode, object errorDetail)
            : base(errorDetail != null ? errorDetail.ToString() : string.Empty)
        {
            this.ErrorCode = errorCode;
            this.ErrorDetail = errorDetail == null ? string.Empty : errorDetail;
        }

        public LisOptException(LisErrorCode errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
            this.ErrorDetail = string.IsNullOrEmpty(message) ? string.Empty : message;
        }

        public LisErrorCode ErrorCode
        {
            get;
            private set;
        }

        public object ErrorDetail
        {
            get;
            private set;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", (int)ErrorCode);
            info.AddValue("ErrorDetail", ErrorDetail, ErrorDetail.GetType());
        }
    }
}
