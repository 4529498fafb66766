/*
 * Keeps a working copy of a SQLite database file, named the source path plus ".Image", with a
 * journal and an XML state file beside it, and keeps that copy current by replaying write batches
 * on a background thread. The constructor checks the state and image, then rebuilds or discards
 * the copy, rolls back a leftover journal, and may copy the image over the source. After
 * StartImage, AddQueue hands ImageAct batches to SynchronousOptThread, which applies them and,
 * when the application is idle and a vacuum is due, runs an external vacuum process. StopImage
 * drains the queue and ends the thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DataBaseService
{
    class DbImage
    {
        /// <summary>
        /// These suffixes build sibling paths from the source path. For "main.db", the image is
        /// "main.db.Image", its journal is "main.db.Image-journal" and its state file is
        /// "main.db.Image.State.xml".
        /// </summary>
        const string IMAGE_POSTFIX = ".Image";
        const string IMAGE_STATE_POSTFIX = ".State.xml";
        const string IMAGE_JOURNAL_POSTFIX = "-journal";
        /// <summary>
        /// Suffix of the copy of the source that is kept in bakDir while the source is being
        /// replaced.
        /// </summary>
        const string SRC_BAK_POSTFIX = ".bak";
        /// <summary>
        /// Executable that DoVacuumWork launches, with the image path and the password as its two
        /// arguments.
        /// </summary>
        const string VACUUM_EXE_NAME = "SqliteVacuum.EXE";
        const int chunkSize = 1048576;

        string imageJournalPath;
        string imageStatePath;
        string imagePath;
        string srcDbPath;
        string bakDir;
        ImageStateInfoSync imageState;
        /// <summary>
        /// Connection settings for the image, derived from the source's settings in the
        /// constructor.
        /// </summary>
        DbConnectionStringBuilder dbConnectionSb = new DbConnectionStringBuilder();
        /// <summary>
        /// Holds batches of ImageAct lists waiting to be replayed. The wrapper is synchronized, and
        /// lock(this) also guards it wherever the sync flag must change together with the count.
        /// </summary>
        Queue dataQueue = Queue.Synchronized(new Queue());
        /// <summary>
        /// Set by the owner; the worker starts a vacuum only while this is true and the queue is
        /// empty.
        /// </summary>
        public bool IsApplicationIdle { get; set; }

        /// <summary>
        /// Set by StopImage or AbortImage. The worker then exits as soon as the queue is empty, and
        /// any later stop call returns at once.
        /// </summary>
        bool exitOpt;
        /// <summary>
        /// Created in the constructor and started at most once, by StartImage.
        /// </summary>
        Thread runTread;
        /// <summary>
        /// Id of the running vacuum process, or -1 when none is running. It lets StopVacuum, on the
        /// caller's thread, kill a process the worker is waiting on.
        /// </summary>
        int currentVacuumProcessId = -1;

        /// <summary>
        /// If srcStatus is anything other than None, a good image is forced over the source, and a
        /// bad image is not rebuilt from the damaged source. dbbakDir receives the source's .bak
        /// copy during that replacement.
        /// </summary>
        public DbImage(DbConnectionStringBuilder srcSb, bool isAutoVacuumOpen, DBDamagedStatus srcStatus,string dbbakDir)
        {
            dbConnectionSb.ConnectionString = srcSb.ConnectionString;

            // Same settings with Data Source redirected, so "C:\db\main.db" becomes
            // "C:\db\main.db.Image".
            imagePath = dbConnectionSb["Data Source"].ToString() + IMAGE_POSTFIX;
            dbConnectionSb["Data Source"] = imagePath;
            bakDir = dbbakDir;
            srcDbPath = srcSb["Data Source"].ToString();
            // FULL sync and DELETE journal mode make SQLite remove the -journal file when each
            // transaction ends. A journal found later therefore marks an interrupted write to the
            // image.
            if (dbConnectionSb.ContainsKey("Synchronous"))
            {
                dbConnectionSb["Synchronous"] = "FULL";
            }
            else
            {
                dbConnectionSb.Add("Synchronous", "FULL");
            }

            if (dbConnectionSb.ContainsKey("journal_mode"))
            {
                dbConnectionSb["journal_mode"] = "DELETE";
            }
            else
            {
                dbConnectionSb.Add("journal_mode", "DELETE");
            }

            imageJournalPath = imagePath + IMAGE_JOURNAL_POSTFIX;
            imageStatePath = imagePath + IMAGE_STATE_POSTFIX;
            imageState = new ImageStateInfoSync(imageStatePath);

            GenericLogger<TraceLogger>.RecordInfo("DbImage ctor, IsValid is {0}, IsSyncWithSrcDb is {1}, imageJournalPath exists is {2}， imagePath exists is {3}",
               imageState.IsValid, imageState.IsSyncWithSrcDb, File.Exists(imageJournalPath), File.Exists(imagePath));
            // The image is trusted only if the state says valid and the file exists. A rollback is
            // needed if the last queued writes were not confirmed, or if a journal was left
            // behind.
            bool goodimage = imageState.IsValid && File.Exists(imagePath);
            bool isNeedRollback = !imageState.IsSyncWithSrcDb || File.Exists(imageJournalPath);

            if (!goodimage)
            {
                // Deletes the image and journal and marks the state invalid, so the branches below
                // either rebuild the copy or leave it invalid.
                this.ResetImageInfo();
            }

            // Set after any reset, so the saved state reflects the current setting.
            imageState.IsAutoVacuumOpen = isAutoVacuumOpen;

            if (goodimage)
            {
                // Opening the image makes SQLite roll back the hot journal left by an interrupted
                // batch.
                if (File.Exists(imagePath) && File.Exists(imageJournalPath))
                {
                    DbImage.RollBackDB(dbConnectionSb.ConnectionString, imageJournalPath);                  
                }

                // Example: a valid image with a leftover journal and a healthy source gives true.
                // A valid, synced image with no journal and a healthy source gives false, and then
                // the source is replaced only if a finished vacuum is waiting.
                bool forceReplaceSrc = !(srcStatus == DBDamagedStatus.None);
                bool undertakeMission = isNeedRollback ? true : forceReplaceSrc;
                UndertakeMission(undertakeMission);                               
            }
            else if (srcStatus == DBDamagedStatus.None)
            {
                GenericLogger<TraceLogger>.RecordInfo("DbImage ctor, image copy from src db file start.");
                imageState.IsValid = FileSystemOperator.CopyFile(srcSb["Data Source"].ToString(), dbConnectionSb["Data Source"].ToString(), true);
                GenericLogger<TraceLogger>.RecordInfo("DbImage ctor, image copy from src db file end, result:{0}", imageState.IsValid);
            }

            exitOpt = false;
            // Created here but not started; StartImage starts it only for a valid image.
            runTread = new Thread(SynchronousOptThread);           
        }

        /// <summary>
        /// Sets the exit flag, kills any running vacuum, and waits for the worker, which first
        /// finishes every queued batch. A second call, or a call after AbortImage, returns at once.
        /// </summary>
        public void StopImage()
        {
            GenericLogger<TraceLogger>.RecordInfo("StopImage Start, this.exitOpt: {0}", exitOpt);

            if (exitOpt)
            {
                return;
            }

            exitOpt = true;
            bool operationFinished = true;

            if (IsVacuuming())
            {
                operationFinished = false;
                this.StopVacuum();
            }

            if (runTread.IsAlive)
            {
                runTread.Join();
            }

            // The vacuum was interrupted, so the image files are deleted and the state cleared
            // rather than kept.
            if (!operationFinished)
            {
                this.ResetImageInfo();
            }

            GenericLogger<TraceLogger>.RecordInfo("StopImage Finished");
        }

        /// <summary>
        /// A Thread can be started only once, so this is called once after construction. An invalid
        /// image leaves the thread unstarted.
        /// </summary>
        public void StartImage()
        {
            GenericLogger<TraceLogger>.RecordInfo("StartImage, imageState.IsValid: {0}.", imageState.IsValid);

            if (imageState.IsValid)
            {
                runTread.Start();
            }
        }

        /// <summary>
        /// Ignored while the image is invalid. Marking the state unsynced under the same lock as
        /// the enqueue stops the worker from setting it back to synced between the two steps. The
        /// flag is saved to the state file, so a crash before the batch is applied is seen at the
        /// next construction.
        /// </summary>
        public void AddQueue(List<ImageAct> act)
        {
            if (imageState.IsValid)
            {
                lock (this)
                {
                    dataQueue.Enqueue(act);
                    imageState.IsSyncWithSrcDb = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds from a source path without a DbImage instance. It deletes the image, journal
        /// and state file, then copies the source into a fresh image. Deleting the state first
        /// makes the new ImageStateInfoSync start from an empty file, and IsValid records whether
        /// the copy succeeded.
        /// </summary>
        public static void ResetImageInfo(string srcDbFullPath)
        {
            GenericLogger<TraceLogger>.RecordInfo("ResetImageInfo. srcDbFullPath:{0}", srcDbFullPath);
            string image = srcDbFullPath + IMAGE_POSTFIX;
            string journal = image + IMAGE_JOURNAL_POSTFIX;
            string state = image + IMAGE_STATE_POSTFIX;
            FileSystemOperator.DeleteFile(image);
            FileSystemOperator.DeleteFile(journal);
            FileSystemOperator.DeleteFile(state);

            ImageStateInfoSync imageStateSync = new ImageStateInfoSync(state);
            GenericLogger<TraceLogger>.RecordInfo("ResetImageInfo, image copy from src db file start.");
            imageStateSync.IsValid = FileSystemOperator.CopyFile(srcDbFullPath, image, true);
            GenericLogger<TraceLogger>.RecordInfo("ResetImageInfo, image copy from src db file end, result:{0}", imageStateSync.IsValid);
        }

        /// <summary>
        /// Opens and closes the image read/write so SQLite replays the journal; success means the
        /// journal file is gone afterwards. Any exception is logged, the handle (null if opening
        /// failed) goes to ProcessException, and false is returned.
        /// </summary>
        private static bool RollBackDB(string connStr, string journal)
        {
            DBOptHandle h = null;
            try
            {
                h = DBOptService.BeginOperating(DBOptType.ReadAndWirte, connStr);
                DBOptService.FinishOperated(h);
                bool rollbackRet = !File.Exists(journal);
                GenericLogger<TraceLogger>.RecordInfo("RollBackDB, rollbackRet is {0}.", rollbackRet);
                return rollbackRet;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                GenericLogger<TraceLogger>.RecordInfo("RollBackDB, Exception happened.");
                DBOptService.ProcessException(h);
                return false;
            }
        }

        /// <summary>
        /// Copies the image over the source database file. When forced, it needs only an existing
        /// image. Otherwise it runs only when IsPerfectVacuumed is true, that is, a vacuum has
        /// finished on a synced image. In both cases the image must pass CheckDb first.
        /// </summary>
        private void UndertakeMission(bool forceReplaceSrc)
        {
            bool isSrcOkAfterReplace = !forceReplaceSrc;
            bool isDoMission = false;
            if (forceReplaceSrc)
            {
                bool isImageExist = File.Exists(this.imagePath);
                GenericLogger<TraceLogger>.RecordInfo("UndertakeMission, forceReplaceSrc: {0}, imageExists: {1}.",
                    forceReplaceSrc, isImageExist);
                if (!isImageExist)
                {
                    return;
                }
                isDoMission = true;
            }
            else
            {
                if (imageState.IsPerfectVacuumed)
                {
                    isDoMission = true;
                }
                GenericLogger<TraceLogger>.RecordInfo("UndertakeMission, is image Perfect Vacuumed: {0}.", imageState.IsPerfectVacuumed);
            }

            if (isDoMission && !DbImageService.CheckDb(this.dbConnectionSb.ConnectionString))
            {
                isDoMission = false;
            }

            if (isDoMission)
            {
                bool isReplaceSrcSuccessed = true;
                bool reTryReplace = isSrcOkAfterReplace;

                // Example: bakDir "D:\bak" and source "D:\data\main.db" give "D:\bak\main.db.bak".
                string backupFileName = Path.Combine(bakDir, System.IO.Path.GetFileName(srcDbPath)) + SRC_BAK_POSTFIX;
                GenericLogger<TraceLogger>.RecordInfo("Main database backup file name is {0}", backupFileName);

                // Short-circuit order: clear the old backup, move the source aside (skipped when
                // the source is missing), then copy the image in. A failed step stops the later
                // ones.
                isReplaceSrcSuccessed = FileSystemOperator.DeleteFile(backupFileName)
                    && (!File.Exists(this.srcDbPath) || FileSystemOperator.Move(srcDbPath, backupFileName))
                    && FileSystemOperator.CopyFile(this.imagePath, this.srcDbPath, true);

                GenericLogger<TraceLogger>.RecordInfo("UndertakeMission, isReplaceSrcSuccessed: {0}.", isReplaceSrcSuccessed);
                if (isReplaceSrcSuccessed)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UndertakeMission, Replace Src Successed, delete src bak");
                    // Clearing the flag ends IsPerfectVacuumed and lets IsTimeToVacuum become due
                    // again later.
                    this.imageState.NeedRefreshMainDb = false;
                    reTryReplace = true;
                }
                else
                {
                    //如果Replace Source DataBase File失败，则恢复删除之前的源数据库
                    if (File.Exists(backupFileName))
                    {
                        // Removes whatever part of the copy reached the source path before the
                        // backup is moved back into place.
                        FileSystemOperator.DeleteFile(this.srcDbPath);
                        if (!FileSystemOperator.Move(backupFileName, this.srcDbPath))
                        {
                            reTryReplace = false;
                        }
                        else
                        {
                            reTryReplace = isSrcOkAfterReplace;//the _preData undertake mission is fail , but can undertake next time.
                        }
                    }
                }
                GenericLogger<TraceLogger>.RecordInfo("UndertakeMission, isSrcOkAfterReplace: {0}.", reTryReplace);
            }
        }

        private bool IsVacuuming()
        {
            return currentVacuumProcessId != -1;
        }

        /// <summary>
        /// Like StopImage, but always deletes the image and clears the state after the worker ends,
        /// even when no vacuum was interrupted.
        /// </summary>
        private void AbortImage()
        {
            GenericLogger<TraceLogger>.RecordInfo("AbortImage Start, this.exitOpt: {0}", exitOpt);

            if (exitOpt)
            {
                return;
            }

            this.exitOpt = true;
            if (this.IsVacuuming())
            {
                StopVacuum();
            }

            if (runTread.IsAlive)
            {
                runTread.Join();
            }

            this.ResetImageInfo();
            GenericLogger<TraceLogger>.RecordInfo("AbortImage Finished");
        }

        /// <summary>
        /// Runs the vacuum executable on the image and blocks the worker until it exits; only exit
        /// code 0 counts as success. Returns false without starting if a vacuum is already running.
        /// </summary>
        private bool DoVacuumWork(DbConnectionStringBuilder conn)
        {
            if (this.currentVacuumProcessId != -1)
            {
                return false;
            }

            bool vacuumResult = true;
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = DbImage.VACUUM_EXE_NAME;
                    // Both arguments are quoted so a path with spaces stays one argument: "<image
                    // path>" "<password>".
                    process.StartInfo.Arguments = "\"" + conn["Data Source"]
                        + "\" \"" + conn["Password"] + "\"";

                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    // Recorded before waiting, so StopVacuum on another thread can find and kill
                    // this process.
                    this.currentVacuumProcessId = process.Id;
                    GenericLogger<TraceLogger>.RecordInfo("DoVacuumWork start,  ProcessId: {0}", this.currentVacuumProcessId);

                    process.WaitForExit();
                    if (process.HasExited)
                    {
                        vacuumResult = (process.ExitCode == 0);

                        GenericLogger<TraceLogger>.RecordInfo("DoVacuumWork,  process.HasExited,  ExitCode: {0}",
                            process.ExitCode);
                    }

                    process.Close();
                }
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                vacuumResult = false;
            }
            catch (Win32Exception ex)
            {
                // Process.Start raises this when the executable cannot be found or started; that
                // counts as a failed vacuum.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                vacuumResult = false;
            }
            catch (SystemException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                vacuumResult = false;
            }
            finally
            {
                // Cleared on every path, so IsVacuuming is false once the method returns, whether
                // the process ended, failed to start or threw.
                this.currentVacuumProcessId = -1;
            }
            GenericLogger<TraceLogger>.RecordInfo("DoVacuumWork end,  result: {0}",
               vacuumResult);
            return vacuumResult;
        }

        /// <summary>
        /// Kills the vacuum process by its recorded id. If the process has already exited,
        /// GetProcessById throws ArgumentException, which is logged. The id is reset to -1 in every
        /// case.
        /// </summary>
        private void StopVacuum()
        {
            GenericLogger<TraceLogger>.RecordInfo("StopVacuum start,  ProcessId: {0}", 
                this.currentVacuumProcessId);

            if (this.currentVacuumProcessId == -1)
            {
                return;
            }

            bool isSuccessed = true;
            try
            {
                Process process = Process.GetProcessById(this.currentVacuumProcessId);
                process.Kill();
                process.Close();
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccessed = false;
            }
            catch (InvalidOperationException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccessed = false;
            }
            catch (Win32Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                isSuccessed = false;
            }
            finally
            {
                this.currentVacuumProcessId = -1;
            }
          
            GenericLogger<TraceLogger>.RecordInfo("StopVacuum end,  result: {0}",
                isSuccessed);
        }

        /// <summary>
        /// Unlike the static overload, this does not re-copy the source. The state ends invalid, so
        /// the worker stops and AddQueue drops batches from then on.
        /// </summary>
        private void ResetImageInfo()
        {
            GenericLogger<TraceLogger>.RecordInfo("ClearImageInfo.");
            FileSystemOperator.DeleteFile(imagePath);
            FileSystemOperator.DeleteFile(imageJournalPath);
            imageState.Clear();
        }

        /// <summary>
        /// Worker loop: queued batches come first, then a vacuum when the application is idle and
        /// one is due, otherwise a 200 ms sleep. It ends when the state turns invalid, or when
        /// exitOpt is set and the queue is empty, so StopImage's join waits for every queued batch.
        /// </summary>
        private void SynchronousOptThread()
        {
            GenericLogger<TraceLogger>.RecordInfo("SynchronousOptThread  start");
            while (true)
            {
                if (!this.imageState.IsValid || (this.exitOpt && this.dataQueue.Count == 0))
                {
                    break;
                }

                if (dataQueue.Count > 0)
                {
                    List<ImageAct> acts;
                    // Only this thread dequeues, so the count seen above cannot fall to zero
                    // before the Dequeue.
                    lock (this)
                    {
                        acts = dataQueue.Dequeue() as List<ImageAct>;
                    }
                    // A failed batch invalidates the image and ends the thread; after that,
                    // AddQueue drops new batches.
                    if (!this.CompleteActs(acts))
                    {
                        GenericLogger<TraceLogger>.RecordInfo("CompleteActs Fail.");
                        this.imageState.IsValid = false;
                        break;
                    }
                    // Example: with three batches queued, the flag stays false until the third is
                    // written.
                    lock (this)
                    {
                        // Marked in step once the last queued batch has been written.
                        imageState.IsSyncWithSrcDb = dataQueue.Count <= 0;
                    }
                }
                else if (this.IsApplicationIdle && this.imageState.IsTimeToVacuum)
                {
                    // On success, the vacuum time is stamped and NeedRefreshMainDb is set, which
                    // blocks further vacuums and lets the next construction copy the vacuumed
                    // image over the source. On failure, the image is invalidated.
                    if (DoVacuumWork(dbConnectionSb))
                    {
                        this.imageState.UpdateVacuumedOkState();
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo("DoVacuumWork Fail.");
                        this.imageState.IsValid = false;
                        break;
                    }
                }
                else
                {
                    Thread.Sleep(200);
                }
            }

            GenericLogger<TraceLogger>.RecordInfo("SynchronousOptThread  exit");
        }

        /// <summary>
        /// Applies one batch in list order through a single write handle; a null or empty batch
        /// counts as success without opening the database. Delete uses Condition and Data, Insert
        /// uses Dic, and Update uses all three. An unknown type is logged and skipped. Any
        /// exception ends the batch, passes the handle to ProcessException and returns false.
        /// </summary>
        private bool CompleteActs(List<ImageAct> acts)
        {
            bool isError = false;
            if (acts != null && acts.Count > 0)
            {
                DBOptHandle h = null;
                try
                {
                    h = DBOptService.BeginOperating(DBOptType.OnlyWrite, dbConnectionSb.ConnectionString, chunkSize);
                    foreach (var image in acts)
                    {
                        switch (image.Type)
                        {
                            case ActType.Delete:
                                DBOptService.Delete(h, image.Condition, image.Table, image.Data.ToArray());
                                break;
                            case ActType.Insert:
                                DBOptService.Insert(h, image.Dic, image.Table);
                                break;
                            case ActType.Update:
                                DBOptService.Update(h, image.Dic, image.Condition, image.Table, image.Data.ToArray());
                                break;
                            default:
                                GenericLogger<TraceLogger>.RecordInfo("SynchronousOptThread image.Type = {0}, image.Condition = {1}",
                                    image.Type, image.Condition);
                                break;
                        }
                    }
                    DBOptService.FinishOperated(h);
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    GenericLogger<TraceLogger>.RecordInfo("CompleteActs, Exception happened.");
                    DBOptService.ProcessException(h);
                    isError = true;
                }
            }

            return !isError;
        }
    }
}
