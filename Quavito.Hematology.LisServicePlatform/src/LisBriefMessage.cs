using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// brief message
    /// </summary>
    public class LisBriefMessage : LisMessage
    {
        /// <summary>
        /// Constructor with a 'ILisLogger'.
        /// </summary>
        /// <param name="srcLogger"></param>
        public LisBriefMessage(ILisLogger srcLogger)
            : base(srcLogger)
        {
        }

        /// <summary>
        /// Check the format of message segment.
        /// </summary>
        /// <param name="segment">Message segment.</param>
        /// <returns>Return true if segment is valid.</returns>
        public override bool CheckSegment(string segment)
        {
            // Every segment is accepted, since the content comes from decoding the frame bytes in
            // ToMessage.
            return true;            //string segment is byte[] chenvert string as result, so no need to check again
        }

        /// <summary>
        /// Convert array of string[] or byte[] to object.
        /// </summary>
        /// <param name="byteArrays">Source date.</param>
        /// <returns>Return true if parsing is sucessful.</returns>
        /// Convert byte[] to string
        public override bool ToMessage(IList<byte[]> byteArrays)
        {
            // A null or empty list is rejected before Content is touched.
            if (null == byteArrays || 0 == byteArrays.Count)
            {
                return false;
            }

            bool res = false;
            try
            {
                // Cleared first, so a failed conversion leaves Content empty.
                this.Content.Clear();

                // All arrays are joined with no separator and decoded once, so Content ends up
                // with one string. A null element throws here and is caught below.
                byte[] content = byteArrays.SelectMany(a => a).ToArray();
                string strContent = this.Encoder.GetString(content);
                this.Content.Add(strContent);
                res = true;

                return true;
            }
            catch (Exception exception)
            {
                LisRecorder.RecordInfo(this.internalLogger, exception);
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                // Logged only when conversion failed.
                LisRecorder.RecordInfoIf(!res, this.internalLogger, "LisBriefMessage.ToMessage:fail.");
            }
        }
    }
}
