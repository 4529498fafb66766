namespace Quavito.Hematology.Logger
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The kinds of file tracers.
    /// </summary>
    public enum TracerType
    {
        Day,
        DB,
    }

    /// <summary>
    /// A tracer whose old files <see cref="TraceCleaner"/> removes.
    /// </summary>
    public interface ICleanTracer
    {
        void Clean();
    }

    /// <summary>
    /// Keeps its files in one folder per day under its directory; Clean deletes the folders of
    /// days older than the expire time, in days (none when it is not positive).
    /// </summary>
    public class DateFileTracer : ICleanTracer
    {
        private const string DayFolderFormat = "yyyyMMdd";

        private readonly string directory;

        private readonly int expireTime;

        public DateFileTracer(string name, string directory, TracerType type, int expireTime)
        {
            this.Name = name;
            this.Type = type;
            this.directory = directory;
            this.expireTime = expireTime;
        }

        public string Name { get; private set; }

        public TracerType Type { get; private set; }

        /// <summary>
        /// The path of the file in the folder of the given day; the folder is created.
        /// </summary>
        public string GetFilePath(DateTime time, string fileName)
        {
            string dayDirectory = Path.Combine(this.directory, time.ToString(DayFolderFormat, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(dayDirectory);
            return Path.Combine(dayDirectory, fileName);
        }

        public void Clean()
        {
            if (this.expireTime <= 0 || !Directory.Exists(this.directory))
            {
                return;
            }

            DateTime limit = DateTime.Today.AddDays(-this.expireTime);
            foreach (string dayDirectory in Directory.GetDirectories(this.directory))
            {
                DateTime day;
                if (DateTime.TryParseExact(Path.GetFileName(dayDirectory), DayFolderFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                    && day < limit)
                {
                    Directory.Delete(dayDirectory, true);
                }
            }
        }
    }

    /// <summary>
    /// The process's file tracers, by name.
    /// </summary>
    public sealed class Tracers
    {
        private static readonly Tracers instance = new Tracers();

        private readonly Dictionary<string, ICleanTracer> tracers = new Dictionary<string, ICleanTracer>();

        private Tracers()
        {
        }

        public static Tracers Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Adds a file tracer; a tracer already added under the name is returned as it is.
        /// </summary>
        public ICleanTracer AddFileTracer(string name, string directory, TracerType type, int expireTime)
        {
            lock (this.tracers)
            {
                ICleanTracer tracer;
                if (!this.tracers.TryGetValue(name, out tracer))
                {
                    tracer = new DateFileTracer(name, directory, type, expireTime);
                    this.tracers.Add(name, tracer);
                }

                return tracer;
            }
        }

        public List<ICleanTracer> GetCleanTracers()
        {
            lock (this.tracers)
            {
                return this.tracers.Values.ToList();
            }
        }
    }

    /// <summary>
    /// Helpers of the tracers, which cannot write to the logs they clean.
    /// </summary>
    internal static class TracerHelper
    {
        public static void RecordEventLog(string message)
        {
            Trace.TraceError(message);
        }

        public static bool IsCritialException(Exception e)
        {
            return Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(e);
        }
    }
}
