/*
 * Holds a DbImage copy's status: validity, sync with the source, the vacuum schedule, and whether
 * a vacuumed image awaits copying over the source. It writes that status to a state file after
 * each change: setters call OnValuesChanged, which saves under syncStreamObj, and a failed save
 * makes the state invalid and deletes the file. The path constructor keeps values from an existing
 * file only if it reads, has the current version and is marked valid.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DataBaseService
{
     [XmlRoot("ImageStateInfo")]
    public class ImageStateInfoSync : IDisposable
    {
        // Fields
        static readonly String Version = "1.0";
        
        bool isAutoVacuumOpen;
        bool needRefreshMainDb;
        bool isValid;//版本没改变且文件状态为true才认为有效！

        [XmlIgnore]
        string cfgFullPath;

        /// <summary>
        /// MinValue means no vacuum has run yet, which makes IsTimeToVacuum due at once.
        /// </summary>
        DateTime lastVacuumTime = DateTime.MinValue;
        int vacuumInternalDays = 30;
        /// <summary>
        /// Stays true while every queued batch has been applied. A saved false makes the next
        /// DbImage construction ask for a rollback.
        /// </summary>
        bool isSyncWithSrcDb = true;
        string cfgVersion = Version;//版本

        IObjectSerializer<ImageStateInfoSync> imageStateSerializer = new ObjectSerializer<ImageStateInfoSync>();
        /// <summary>
        /// True by default, so an instance made by the parameterless constructor never saves. The
        /// path constructor sets it false before loading.
        /// </summary>
        bool isDeserializing = true;
        readonly object syncStreamObj = new object();

        /// <summary>
        /// After Dispose, Save fails, so any further change marks the state invalid and deletes the
        /// file.
        /// </summary>
        bool isDisposed = false;

        /// <summary>
        /// .Ctor
        /// </summary>
        private ImageStateInfoSync()
        {
        }

        /// <summary>
        /// Loads the state file if one exists. An unreadable file, a different version or a stored
        /// invalid flag gives an invalid state, which is saved at once with default values;
        /// otherwise the loaded values are copied in. A missing file is created empty, and the
        /// state starts invalid without saving.
        /// </summary>
        public ImageStateInfoSync(string fullPath)
        {
            cfgFullPath = fullPath;
            isDeserializing = false;
            if (File.Exists(fullPath))
            {
                ImageStateInfoSync imageState = null;
                lock (syncStreamObj)
                {
                    // ReadWrite access with FileShare.Read keeps other writers out while the file
                    // is read.
                    using (FileStream fileStream = new FileStream(fullPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                    {
                        imageState = imageStateSerializer.Read(fileStream);
                    }
                }

                if (imageState == null || imageState.cfgVersion != ImageStateInfoSync.Version || !imageState.isValid)
                {
                    isValid = false;
                    OnValuesChanged();
                }
                else
                {
                    this.Init(imageState);
                }

                if (imageState != null)
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("ImageStateInfoSync init by file, imageState {0}.",
                     imageState.ToString());
                }

            }
            else
            {
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("ImageStateInfoSync init by file, file not exist.");
                FileSystemOperator.CreateFile(cfgFullPath,true);

                this.isValid = false;
            }
        }       

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
            set
            {
                // Assigning the current value writes nothing; every real change is saved at once,
                // as in the setters below.
                if (this.isValid != value)
                {
                    this.isValid = value;
                    OnValuesChanged();
                }
            }
        }

        /// <summary>
        /// Last Vacuum Time
        /// </summary>
        public DateTime LastVacuumTime
        {
            get
            {
                return lastVacuumTime;
            }
            set
            {
                if (lastVacuumTime != value)
                {
                    lastVacuumTime = value;
                    OnValuesChanged();
                }
            }
        }

        public String CfgVersion
        {
            get
            {
                return cfgVersion;
            }
            // Unlike the other setters, this one does not save.
            set
            {
                cfgVersion = value;
            }
        }

        public bool IsAutoVacuumOpen
        {
            get
            {
                return isAutoVacuumOpen;
            }
            set
            {
                if (isAutoVacuumOpen != value)
                {
                    isAutoVacuumOpen = value;
                    OnValuesChanged();
                }
            }
        }       

        /// <summary>
        /// IsSyncWithSrcDb
        /// </summary>
        public bool IsSyncWithSrcDb
        {
            get
            {
                return isSyncWithSrcDb;
            }
            set
            {
                if (isSyncWithSrcDb != value)
                {
                    isSyncWithSrcDb = value;
                    OnValuesChanged();
                }
            }
        }

        public bool NeedRefreshMainDb
        {
            get
            {
                return needRefreshMainDb;
            }
            set
            {
                if (needRefreshMainDb != value)
                {
                    needRefreshMainDb = value;
                    OnValuesChanged();
                }
            }
        }

        /// <summary>
        /// Vacuum Internal Days (vacuum once after n days)
        /// </summary>
        public int VacuumInternalDays
        {
            get
            {
                return vacuumInternalDays;
            }
            set
            {
                if (vacuumInternalDays != value)
                {
                    vacuumInternalDays = value;
                    OnValuesChanged();
                }
            }
        }

        /// <summary>
        /// True only when a vacuum has finished (NeedRefreshMainDb) on an image with auto vacuum on
        /// and nothing pending; DbImage then copies the image over the source.
        /// </summary>
        public bool IsPerfectVacuumed
        {
            get
            {
                return (this.IsAutoVacuumOpen && this.IsSyncWithSrcDb && this.NeedRefreshMainDb);
            }
        }

        /// <summary>
        /// Requires auto vacuum on, a valid state and no vacuumed image still waiting. Example: a
        /// last vacuum at day 0 with a 30-day interval becomes due from day 30. A clock now earlier
        /// than the last vacuum time also counts as due.
        /// </summary>
        public bool IsTimeToVacuum
        {
            get
            {
                bool isTimeToVacuum = false;
                if (this.isAutoVacuumOpen && this.isValid && !this.NeedRefreshMainDb)
                {
                    DateTime time = lastVacuumTime.AddDays(vacuumInternalDays);
                    DateTime now = DateTimeHelper.Now;
                    if ((now.CompareTo(time) >= 0) || (DateTimeHelper.Now.CompareTo(this.lastVacuumTime) < 0))
                    {
                        isTimeToVacuum = true;
                    }
                }
                return isTimeToVacuum;
            }
        }
        // Methods
        void Init(ImageStateInfoSync info)
        {
            if (info == null)
            {
                return;
            }
            this.cfgVersion = info.CfgVersion;
            this.isAutoVacuumOpen = info.IsAutoVacuumOpen;
            this.vacuumInternalDays = info.VacuumInternalDays;
            this.needRefreshMainDb = info.NeedRefreshMainDb;
            this.isValid = info.isValid;
            this.lastVacuumTime = info.lastVacuumTime;
            this.isSyncWithSrcDb = info.isSyncWithSrcDb;
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The write and the failure clean-up share one lock. On failure the field, not the setter,
        /// is cleared, so no second save is attempted, and the deleted file makes the next load
        /// start invalid.
        /// </summary>
        void OnValuesChanged()
        {
            if (!isDeserializing)
            {
                lock (syncStreamObj)
                {                    
                    if (!Save())
                    {
                        this.isValid = false;
                        FileSystemOperator.DeleteFile(cfgFullPath);
                    }
                }
                
            }
        }
        /// <summary>
        /// Creates the file if it is missing, truncates it and writes the whole state, then
        /// Flush(true) pushes it to disk. Returns the serializer's result, or false once disposed
        /// or if the file cannot be created.
        /// </summary>
        bool Save()
        {
            if (this.isDisposed)
            {
                return false;
            }

            if (!File.Exists(cfgFullPath))
            {
                if(!FileSystemOperator.CreateFile(cfgFullPath,true))
                {
                    Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("ImageStateInfoSync.Save, CreateFile failed.");
                    return false;
                }
                Logger.GenericLogger<Logger.TraceLogger>.RecordInfo("ImageStateInfoSync.Save, CreateFile succeed.");
            }

            using (FileStream fileStream = new FileStream(cfgFullPath, FileMode.Open, FileAccess.Write, FileShare.Read))
            {
                fileStream.SetLength(0);
                fileStream.Seek(0, SeekOrigin.Begin);
                bool result = this.imageStateSerializer.Write(this, fileStream);
                fileStream.Flush(true);
                return result;
            }

        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            // Resets to invalid, synced, never vacuumed and nothing pending, keeps the auto vacuum
            // flag and interval, and saves once.
            this.lastVacuumTime = DateTime.MinValue;
            this.isSyncWithSrcDb = true;
            this.needRefreshMainDb = false;
            this.isValid = false;
            this.OnValuesChanged();
        }

        /// <summary>
        /// Stamps the current time and marks the vacuumed image for copying over the source, in one
        /// save.
        /// </summary>
        public void UpdateVacuumedOkState()
        {
            this.lastVacuumTime = DateTimeHelper.Now;
            this.needRefreshMainDb = true;
            this.OnValuesChanged();
        }

        /// <summary>
        /// The empty lock waits for any save in progress on another thread before marking the
        /// object disposed.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            lock (syncStreamObj)
            {
            }
            this.isDisposed = true;
        }

        public override string ToString()
        {
            return string.Format("Ver:{0}, isSyncWithSrcDb:{1}, lastVacuumDt:{2}, vacuumInternal:{3}, isAutoVacuumOpen:{4}, needReplaceMainDb:{5}, isValid:{6}.",
                this.cfgVersion, this.isSyncWithSrcDb, this.lastVacuumTime.ToString(), this.vacuumInternalDays, this.isAutoVacuumOpen, this.needRefreshMainDb, this.isValid);
        }
    }
}
