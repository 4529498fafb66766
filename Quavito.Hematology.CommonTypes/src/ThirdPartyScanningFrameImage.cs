namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.IO;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Represents a lazy non-negative image, which can be loaded later.
    /// </summary>
    public class ThirdPartyScanningFrameImage : LightWeight<byte[]>
    {
        /// <summary>
        /// Initializes a new instance of the ThirdPartyScanningFrameImage class.
        /// </summary>
        public ThirdPartyScanningFrameImage() : base(() => null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ThirdPartyScanningFrameImage class whose data is
        /// loaded from path when first read.
        /// </summary>
        /// <param name="datDirectory">The directory to the image.</param>
        /// <param name="path">The path of the image.</param>
        public ThirdPartyScanningFrameImage(string datDirectory, string path) : base(() => LoadImage(path))
        {
            this.datDirectory = datDirectory;
            this.path = path;
        }

        /// <summary>
        /// Stores the directory to the image, i.e., xxx/yyy/img/.
        /// </summary>
        private string datDirectory = string.Empty;

        /// <summary>
        /// Stores the path to the image.
        /// </summary>
        private string path = string.Empty;

        /// <summary>
        /// Gets the directory to the image.
        /// </summary>
        public string DatDirectory
        {
            get
            {
                return this.datDirectory;
            }
        }

        /// <summary>
        /// Gets the path to the image.
        /// </summary>
        public string Path
        {
            get
            {
                return this.path;
            }
        }

        /// <summary>
        /// Gets the string representation of this instance.
        /// </summary>
        /// <returns>
        /// The string representation.
        /// </returns>
        public override string ToString()
        {
            // Uses the current culture. Both values print as empty text when they have not been
            // set.
            return string.Format(CultureInfo.CurrentCulture, "FrameImage(datDirectory={0}, path={1})", this.datDirectory, this.path);
        }

        /// <summary>
        /// Loads the data of an image.
        /// </summary>
        /// <param name="path">
        /// The path of the image.
        /// </param>
        /// <returns>
        /// The loaded data.
        /// </returns>
        private static byte[] LoadImage(string path)
        {
            try
            {
                return File.ReadAllBytes(path);
            }
            catch (OutOfMemoryException exception)
            {
                // Running out of memory while reading is logged and reported as null instead of an
                // exception. The compiler requires this clause to stay before the general one.
                ExceptionLogger.RecordInfo(exception);
                return null;
            }
            catch (Exception exception)
            {
                if (ExceptionHelper.IsCritialException(exception))
                {
                    // Critical exceptions are rethrown with "throw;", which keeps the original
                    // stack trace.
                    throw;
                }
                else
                {
                    // Other failures, such as a missing file or denied access, return null without
                    // a log entry. Callers must treat null as no image.
                    return null;
                }
            }
        }
    }
}
