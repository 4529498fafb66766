/*
 * Exchanges LIS data with a hematology instrument through two directories. A background worker
 * polls the receive directory about once a second for .lis2msg files and turns each file into a
 * message through a protocol controller. A result message raises ResultArrived. A query raises
 * QueryArrived, and the subscriber's answer is written as a timestamped file into the send
 * directory. Before every poll both directories are created if needed and shared over the network
 * with net.exe, and that outcome drives LisState. Handled message files and image folders go into
 * a dated backup tree and are then removed from the receive directory.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.ComponentModel;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Run and LisState run on the caller's thread, while ThreadEntry and everything it calls run
    /// on the single BackgroundWorker thread. Syncobject guards the disposed check and
    /// isCreateShareDirSuccess, and the two timing fields are accessed through Interlocked.
    /// </summary>
    public class HemaFileLisSystemProxy : LisProxy, ILisSystemProxy
    {
        /// <summary>
        /// 操作长时间门限.
        /// </summary>
        private const long LongOptTimeThreshold = 2000;

        /// <summary>
        /// msg的文件后缀.
        /// </summary>
        private const string suffix = @"lis2msg";

        /// <summary>
        /// Signaled while no worker is running. It is reset by ThreadEntry when the worker starts
        /// and set again in its finally block, so Run polls it to detect startup and OnClose waits
        /// on it for shutdown.
        /// </summary>
        private EventWaitHandle exitEvent;

        /// <summary>
        /// HEMA的结果接收超时时间为3000ms.
        /// </summary>
        private const int HemaGraphTimeout = 3000;

        /// <summary>
        /// Runs ThreadEntry on a pool thread. Cancellation is cooperative and is observed only at
        /// the loop checks in OnHandleRecevie and OnHandleQurey.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// 空LIS流.
        /// </summary>
        private EmptyLisStream stream;

        /// <summary>
        /// HEMA的LIS协议说明文件设置.
        /// </summary>
        private HemaFileLisEnvironment envir;

        /// <summary>
        /// 是否创建网络路径成功？
        /// </summary>
        private bool isCreateShareDirSuccess;

        /// <summary>
        /// Number of SetSharedDirProperty calls so far, read and incremented through Interlocked
        /// and capped at long.MaxValue. RecordNetExecuteStatus logs unconditionally while it is 0
        /// or 1.
        /// </summary>
        private long netExecuteCounter;

        /// <summary>
        /// Largest SetSharedDirProperty duration seen so far, in milliseconds. A slow call is
        /// logged only when its whole-second value exceeds this one's.
        /// </summary>
        private long maxNetExecuteTime;

        /// <summary>
        /// LIS文件备份目录.
        /// </summary>
        private string dataBackupDirPath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="HemaFileLisSystemProxy"/> class.
        /// </summary>
        public HemaFileLisSystemProxy(ILisLogger srcLogger, string dataDirPath)
            : base(srcLogger)
        {
            // Root of the backup tree. PrePareDataBackupDir nests a per-day folder and the data
            // directory's own name under it.
            this.dataBackupDirPath = dataDirPath;

            this.stream = new EmptyLisStream(srcLogger);
            // Starts signaled, so OnClose returns at once when the worker was never started, and
            // Run can recognise a started worker by the reset.
            this.exitEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
            this.worker = new BackgroundWorker();
            this.worker.WorkerSupportsCancellation = true;
            // The handler is attached here, before any RunWorkerAsync call in Run.
            this.worker.DoWork += this.ThreadEntry;
        }

        /// <summary>
        /// 结果到达事件.
        /// </summary>
        public event EventHandler<ResultArrivedEventArgs> ResultArrived;

        /// <summary>
        /// 请求分析参数到达事件.
        /// </summary>
        public event EventHandler<QueryArrivedEventArgs> QueryArrived;

        /// <summary>
        /// Lis连接状态改变事件.
        /// </summary>
        public event EventHandler<LisProxyConnectionStateChangedEventArgs> ConnectionStateChanged;

        /// <summary>
        /// 状态参数
        /// </summary>
        /// <returns>返回状态参数.</returns>
        public override LisStreamState LisState
        {
            get
            {
                bool lockTaken = false;
                try
                {
                    // Read under the same lock CreateCommunicationDir writes under. The flag
                    // defaults to false, so the state is Fault until a worker pass has found or
                    // created both directories.
                    Monitor.Enter(this.Syncobject, ref lockTaken);
                    return this.isCreateShareDirSuccess ? LisStreamState.Work : LisStreamState.Fault;
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this.Syncobject);
                }
            }
        }

        /// <summary>
        /// 代理启动入口.
        /// </summary>
        /// <param name="envirorg">LIS环境参数</param>
        /// <returns>成功返回true, 否则返回false</returns>
        public bool Run(LisEnvironment envirorg)
        {
            // Every check below throws before any field changes, so a rejected environment leaves
            // the previous envir and any running worker untouched.
            if (null == envirorg)
            {
                throw new ArgumentNullException("envirorg");
            }

            // A missing convertor is reported with the same parameter name as a null environment.
            if (envirorg.Convertor == null)
            {
                throw new ArgumentNullException("envirorg");
            }

            // 判断是否为特定的Hema协议.
            HemaFileLisEnvironment hemaEnv = envirorg as HemaFileLisEnvironment;
            if (null == hemaEnv)
            {
                throw new ArgumentException("envir is LisEnvironment, not HemaFileLisEnvironment");
            }

            if (string.IsNullOrEmpty(hemaEnv.RecvDir))
            {
                throw new ArgumentException("RecvDir is invalid");
            }

            if (string.IsNullOrEmpty(hemaEnv.SendDir))
            {
                throw new ArgumentException("SendDir is invalid");
            }
            
            // 克隆.
            this.envir = (HemaFileLisEnvironment)hemaEnv.Clone();

            // The worker reads this.envir on every directory operation, so a second Run while it
            // is busy switches directories without a restart. The convertor and protocol
            // controller stay the ones captured at the start of the worker's outer loop.
            lock (this.Syncobject)
            {
                // After disposal the worker is not started and Run reports failure.
                if (this.IsDisposed) return false;

                // 启动接收线程.
                if (!this.worker.IsBusy)
                {
                    // Calling Run while the worker is already busy does not start a second one.
                    this.worker.RunWorkerAsync();
                }
            }

            // 等待初始化
            for (int waited = 0; waited < HemaGraphTimeout; waited += 500)
            {
                // An unsignaled event means the worker has started. Checks happen at waited = 0,
                // 500, ..., 2500, six in all, so Run gives up after roughly 3 s. It also returns
                // false if the worker started and already exited. Once disposed, the sleeps are
                // skipped and the six checks finish at once.
                if (!this.exitEvent.WaitOne(0))
                {
                    return true;
                }

                if (!this.IsDisposed) System.Threading.Thread.Sleep(500);
            }

            return false;
        }

        /// <summary>
        /// Order matters: the worker is asked to stop, then exitEvent is awaited because
        /// ThreadEntry's finally sets it, and only then are the event and stream released. The wait
        /// has no timeout, so closing blocks until the current batch, image wait or query wait
        /// reaches a cancellation check.
        /// </summary>
        protected override void OnClose()
        {
            this.worker.CancelAsync();
            this.exitEvent.WaitOne();
            this.worker.Dispose();
            this.exitEvent.Close();
            this.stream.Dispose();
        }

        /// <summary>
        /// Called when [result arrived].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ResultArrivedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnResultArrived(object sender, ResultArrivedEventArgs e)
        {
            try
            {
                // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
                // between the check and the call.
                EventHandler<ResultArrivedEventArgs> resultArrived = this.ResultArrived;

                if (resultArrived != null)
                {
                    resultArrived(this, e);
                }
            }
            catch (Exception ex)
            {
                // A failing subscriber is logged and swallowed unless the exception is critical,
                // so the worker still backs up and deletes the file afterwards.
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Called when [query arrived].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="QueryArrivedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnQueryArrived(object sender, QueryArrivedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            EventHandler<QueryArrivedEventArgs> handler = this.QueryArrived;

            // 如果没有用户处理, 可能导致没有地方设置这个事件.
            // 在这里内部消化这个事件，让请求方不要等了.
            try
            {
                if (handler != null)
                {
                    handler(this, e);
                }
                else
                {
                    // With no subscriber the handle is set at once. OnHandleQurey then sees a null
                    // Response and writes no reply.
                    e.WaitHandler.Set();
                }
            }
            catch (Exception ex)
            {
                // Setting the handle here also releases the waiting worker when a subscriber
                // throws.
                e.WaitHandler.Set();
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
        
        /// <summary>
        /// 创建一个用于进行数据通讯的共享目录
        /// </summary>
        /// <param name="directory">文件目录.</param>
        /// <returns>成功返回true, 否则返回false</returns>
        protected bool CreateShareDir(string directory)
        {
            // The result only says whether the directory exists or was just created; the sharing
            // step's return value is ignored. Sharing is attempted even after a failed creation,
            // in which case SetSharedDirProperty finds no directory and returns false.
            var isSuccess = false;
            try
            {
                var isDirExists = Directory.Exists(directory);
                if (isDirExists)
                {
                    isSuccess = true;
                }
                else
                {
                    var result = FileSystemOperator.CreateDir(directory);
                    isSuccess = result;
                }

                // HEMA主机是WinXp系统
                this.SetSharedDirProperty(directory);
                return isSuccess;
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // If an exception escapes, isSuccess keeps the value reached before it, for
                // example false when creation threw.
                return isSuccess;
            }
        }

        /// <summary>
        /// 将目录设置为网络共享目录且授权访问.
        /// </summary>
        /// <param name="dirPath">文件目录.</param>
        /// <returns>成功返回true, 否则返回false;</returns>
        protected bool SetSharedDirProperty(string dirPath)
        {
            // An empty path is rejected before the timer starts, so the call is not counted by
            // RecordNetExecuteStatus.
            if (string.IsNullOrEmpty(dirPath))
            {
                LisRecorder.RecordInfo(this.internalLogger, "SetSharedDir input invalid dirPath is{0}", dirPath);
                return false;
            }

            // HEMA主机要求：
            // 将接收数据的目录名重新设置为网络共享目录且授权访问。
            Stopwatch watch = new Stopwatch();

            // 是否设置成功的标记.
            bool result = false;
            try
            {
                watch.Start();
                // Returning here still runs the finally block, so the call is recorded with result
                // false.
                if (!Directory.Exists(dirPath))
                {
                    return false;
                }

                // Runs the net share command hidden and without the shell. No output is read and
                // the exit code is not inspected, so result true means only that net.exe ran and
                // exited.
                using (Process proc = new Process())
                {
                    proc.StartInfo.FileName = "net.exe";
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardInput = true;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.RedirectStandardError = true;
                    proc.StartInfo.CreateNoWindow = true;

                    var name = Path.GetFileName(dirPath).Replace("\"", string.Empty);
                    // Example: dirPath D:\Lis\Recv gives the arguments share "Recv"="D:\Lis\Recv"
                    // /grant:everyone,full. The folder is shared under its last path segment with
                    // full access for everyone. Quotes are stripped from both values so they
                    // cannot close the quoted arguments early.
                    var commandLine = string.Format("share \"{0}\"=\"{1}\"  /grant:everyone,full", name, dirPath.Replace("\"", string.Empty));
                    proc.StartInfo.Arguments = commandLine;

                    proc.Start();
                    // The wait has no timeout; the worker's poll loop does not continue until
                    // net.exe exits.
                    proc.WaitForExit();
                    proc.Close();

                    result = true;
                    return true;
                }
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                // CreateCommunicationDir calls this twice per poll, about twice a second, which is
                // why RecordNetExecuteStatus filters what gets logged.
                watch.Stop();

                // 记录运行状态.
                this.RecordNetExecuteStatus(dirPath, result, watch.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// 接收线程入口.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">参数.</param>
        private void ThreadEntry(object sender, DoWorkEventArgs e)
        {
            try
            {
                LisRecorder.RecordInfo(this.internalLogger, "LisSystemProxy.ThreadEntry:entry");

                // ThreadStart entry
                lock (this.Syncobject)
                {
                    // Resetting marks the worker as running for Run's polling. If the proxy is
                    // already disposed, the event stays signaled and Run returns false.
                    if (!this.IsDisposed) this.exitEvent.Reset();
                }

                // Returns only on cancellation or when a critical exception escapes.
                this.OnHandleRecevie();
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);
                // Rethrowing hands the exception to the BackgroundWorker, which ends the run with
                // it as the error.
                throw;
            }
            finally
            {
                // 不管正常还是异常退出.
                this.exitEvent.Set();

                // 断开清除资源.
                this.OnLisProxyExitWork();

                LisRecorder.RecordInfo(this.internalLogger, "LisSystemProxy.ThreadEntry:leave");
            }
        }

        /// <summary>
        /// 在这个函数中创建必要的目录，操作文件，协调行动.
        /// </summary>
        private void OnHandleRecevie()
        {
            // The outer loop handles recovery. A non-critical exception from a pass is logged,
            // followed by a 1 s pause, and the next outer iteration builds a fresh protocol
            // controller. A critical exception ends the worker.
            while (!this.worker.CancellationPending)
            {
                try
                {
                    // 转换集.
                    ILisObjectConvertor convertor = this.envir.Convertor;
                    // The convertor and controller are fixed for the life of this outer iteration;
                    // only an exception makes the worker rebuild them.
                    LisRecorder.RecordInfo(this.internalLogger, "to create protocol controller");

                    // 对应Hema的协议.
                    IProtocolController protocolController = HemaProtocolController.New(this.envir, this.stream);
                    LisRecorder.RecordInfo(this.internalLogger, "to wait a message.");

                    // 等待处理消息到达，然后处理.
                    while (!this.worker.CancellationPending)
                    {
                        // HEMA的通信目录权限为World，因为HEMA运行在WIN XP上.
                        this.CreateCommunicationDir();

                        // .lis2msg文件.
                        string[] files = this.FetchLisMsgFiles();
                        // Files are taken in the unsorted order Directory.GetFiles returns. Each
                        // readable file is handled, then backed up, then deleted. Subscribers
                        // therefore see the images before they are moved, and the delete step
                        // removes what the backup left behind so the file is not listed again.
                        foreach (string file in files)
                        {
                            LisRecorder.RecordInfo(this.internalLogger, "begin handle message {0}.", file);

                            // HEMA的协议, Read后的datagram是原始的形式 转换成我们定义的.
                            LisMessage msg = protocolController.Read(file);
                            if (msg != null)
                            {
                                LisRecorder.RecordInfo(this.internalLogger, "begin handle message {0}. read msg success", file);
                                this.HandleMessage(convertor, protocolController, msg, file);
                                this.BackupHemaToXpertFiles(file);
                                this.DeleteHandledFiles(file);
                            }
                            else
                            {
                                // An unreadable file stays in place and is read again on every
                                // later pass, about once a second.
                                LisRecorder.RecordInfo(this.internalLogger, "begin handle message {0}. read msg failed", file);
                            }
                        }
                        
                        // Poll interval. Cancellation is checked only between passes, never inside
                        // a batch.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    LisRecorder.RecordInfo(this.internalLogger, ex);

                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }

                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// 备份HEMA仪器发送的全部文件.
        /// </summary>
        /// <param name="srcMsgFilesPath">msg文件.</param>
        private void BackupHemaToXpertFiles(string srcMsgFilesPath)
        {
            // A missing message file skips both backups. The message file goes first; the image
            // backup needs only the path string to find the image folder, so it still works after
            // that move.
            if (!File.Exists(srcMsgFilesPath))
            {
                return;
            }

            this.BackupHemaToXpertMsgFile(srcMsgFilesPath);
            this.BackupHemaScanningImagesInfo(srcMsgFilesPath);             // 备份图片
        }

        /// <summary>
        /// 备份HEMA仪器发送的MSG文件.
        /// </summary>
        /// <param name="srcMsgFilesPath">Msg文件.</param>
        private void BackupHemaToXpertMsgFile(string srcMsgFilesPath)
        {
            if (string.IsNullOrEmpty(srcMsgFilesPath))
            {
                return;
            }

            try
            {
                // Example: backup root D:\Backup and RecvDir D:\Lis\Recv put the file under
                // D:\Backup\<today as yyyy-MM-dd>\Recv with its original name.
                string backupDirPath = this.PrePareDataBackupDir(this.envir.RecvDir);
                FileSystemOperator.Move(srcMsgFilesPath, Path.Combine(backupDirPath, Path.GetFileName(srcMsgFilesPath)));
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 获得图片类型文件的路径.
        /// </summary>
        /// <param name="msgFilePath">HEMA MSG文件.</param>
        /// <returns>IMDT和GIF中的文件目录</returns>
        private string GetImageFilePath(string msgFilePath)
        {
            // Example: D:\Lis\Recv\S001.lis2msg maps to <RecvDir>\ImDt\S001. Only the path is
            // built; the caller checks whether it exists.
            if (string.IsNullOrEmpty(msgFilePath))
            {
                return string.Empty;
            }

            try
            {
                FileInfo msgFileInfo = new FileInfo(msgFilePath);
                string msgFileName = Path.GetFileNameWithoutExtension(msgFilePath);
                string imImageDirPath = Path.Combine(this.envir.RecvDir, "ImDt");
                string imFilePath = Path.Combine(imImageDirPath, msgFileName);

                return imFilePath;
            }
            catch (Exception ex)
            {
                // 记录日志
                LisRecorder.RecordInfo(this.Logger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // Empty is the failure signal, and DetectResultCommunicationFinished stops waiting
                // for images when it gets it.
                return string.Empty;
            }
        }

        /// <summary>
        /// 备份HEMA散点文件.
        /// </summary>
        /// <param name="srcMsgFilesPath">HEMA MSG文件.</param>
        private void BackupHemaScanningImagesInfo(string srcMsgFilesPath)
        {
            if (string.IsNullOrEmpty(srcMsgFilesPath))
            {
                return;
            }

            try
            {
                FileInfo msgFileInfo = new FileInfo(srcMsgFilesPath);
                // Removing the extension text turns S001.lis2msg into S001, which for ordinary
                // names is the same folder GetImageFilePath and DeleteHandledFiles use.
                string msgFileName = msgFileInfo.Name.Replace(msgFileInfo.Extension, string.Empty);
                string imImageDirPath = Path.Combine(this.envir.RecvDir, "ImDt");
                string imSourceFilePath = Path.Combine(imImageDirPath, msgFileName);

                // No image folder, for example a run without graphs, means there is nothing to
                // back up.
                if (!Directory.Exists(imSourceFilePath))
                {
                    // 获取图像路径异常, 什么也不做.
                    return;
                }

                // 删除接收的文件，防止协议错位引起的数据正确性.
                this.RemoveAndRecordHandledImages(imSourceFilePath);

                // 备份
                string backupDirPath = this.PrePareDataBackupDir(this.envir.RecvDir);
                // Images go under an ImDt folder inside the same dated backup directory as the
                // message file, mirroring the receive directory's layout.
                string backupImageDirPath = Path.Combine(backupDirPath, "ImDt");
                if (!Directory.Exists(backupImageDirPath))
                {
                    FileSystemOperator.CreateDir(backupImageDirPath, true);
                }
                
                // The folder is moved in the state RemoveAndRecordHandledImages left it. Files in
                // its immediate subfolders are replaced by ImagesLog.txt listings, while files at
                // its own top level and deeper folders move as they are.
                this.MoveDirectoryWithTolerance(imSourceFilePath, Path.Combine(backupImageDirPath, msgFileName));
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 移动目录.
        /// </summary>
        /// <param name="srcDirectory">原始目录.</param>
        /// <param name="dstDirectory">目标目录.</param>
        private void MoveDirectoryWithTolerance(string srcDirectory, string dstDirectory)
        {
            // 记录移动的操作.
            Stopwatch watch = new Stopwatch();
            // Counts the attempts made, for the log written in finally.
            int tryotCounter = 0;
            try
            {
                watch.Start();

                if (string.IsNullOrEmpty(srcDirectory) || string.IsNullOrEmpty(dstDirectory))
                {
                    return;
                }

                // Up to three attempts, with a 300 ms pause after each failure including the last,
                // so a total failure costs three moves plus 900 ms. An exception stops retrying at
                // once. A move that fails all three times shows only in the log.
                for (int tryot = 0; tryot < 3; tryot++)
                {
                    ++tryotCounter;

                    bool recorded = FileSystemOperator.MoveDirectory(srcDirectory, dstDirectory, true);
                    if (recorded) break;
                    System.Threading.Thread.Sleep(300);
                }
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                watch.Stop();

                // Wrote few logs for tracking the move-directory operation.
                bool isRecordnessary = tryotCounter > 1 || watch.ElapsedMilliseconds >= LongOptTimeThreshold;

                // Logs only when a retry was needed or the whole operation took at least
                // LongOptTimeThreshold (2000 ms). Success on the second try is logged; a quick
                // first-try success is not. Empty arguments leave the counter at 0 and are not
                // logged.
                LisRecorder.RecordInfoIf(
                    isRecordnessary,
                    this.internalLogger,
                    "Hema move {0}->{1} tried {2} times, used {3} ms.",
                    srcDirectory,
                    dstDirectory,
                    tryotCounter,
                    watch.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Returns the extension with its leading dot, for example .gif. It is empty for a name
        /// without one, or when Path.GetExtension rejects the path with ArgumentException.
        /// </summary>
        private string GetFileExtension(string path)
        {
            try
            {
                string extension = Path.GetExtension(path);
                return extension;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 统计扩展名.
        /// </summary>
        /// <param name="stat">字典.</param>
        /// <param name="extension">文件扩展名.</param>
        private void StatFileExtension(Dictionary<string, int> stat, string extension)
        {
            // Empty extensions are not counted. Example: a.gif, b.gif and c.bmp give {.gif: 2,
            // .bmp: 1}.
            if (stat == null || string.IsNullOrEmpty(extension))
            {
                return;
            }

            if (!stat.ContainsKey(extension))
            {
                stat[extension] = 1;
                return;
            }

            stat[extension] = stat[extension] + 1;
        }

        /// <summary>
        /// 记录目录下的文件.
        /// </summary>
        /// <param name="directory">文件目录.</param>
        /// <param name="stat">字典.</param>
        private void RecordFilesInDirectory(string directory, Dictionary<string, int> stat)
        {
            if (string.IsNullOrEmpty(directory) || stat == null)
            {
                return;
            }

            // Writes one line such as "<dir> has .gif(2),.bmp(1)." or "<dir> has no files."; the
            // pair order follows the dictionary's enumeration.
            LisRecorder.RecordInfo(
                this.internalLogger,
                "{0} has {1}.",
                directory,
                stat.Count <= 0 ? "no files" : string.Join(",", stat.Select(p => string.Format("{0}({1})", p.Key, p.Value)).ToArray()));
        }

        /// <summary>
        /// 删除已经处理完的图片.
        /// </summary>
        /// <param name="imgsPath">图片路径.</param>
        private void RemoveAndRecordHandledImages(string imgsPath)
        {
            // 处理GIF.
            var imgDirs = Directory.GetDirectories(imgsPath);
            // Directory.GetDirectories throws when imgsPath is missing, so callers check it first.
            // Only immediate subfolders and their top-level files are processed.
            foreach (var eachDir in imgDirs)
            {
                // IMG文件.
                var gifFiles = Directory.GetFiles(eachDir, string.Format("*.*"), SearchOption.TopDirectoryOnly);
                // Empty subfolders get no ImagesLog.txt.
                if (gifFiles.Length == 0)
                {
                    continue;
                }

                // 文件扩展名清单.
                Dictionary<string, int> stat = new Dictionary<string, int>();

                // 生成文件.
                using (var fs = new FileStream(Path.Combine(eachDir, @"ImagesLog.txt"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    // FileMode.Create truncates any existing ImagesLog.txt. The file list was
                    // taken before this call creates the log, so the new log is not in it.
                    using (var sw = new StreamWriter(fs))
                    {
                        // Each name is written after its delete call, so the log lists every file
                        // found, whatever DeleteFile did with it.
                        foreach (var eachFile in gifFiles)
                        {
                            // 删除GIF.
                            FileSystemOperator.DeleteFile(eachFile);

                            // 写文件名.
                            sw.WriteLine(Path.GetFileName(eachFile));

                            // 统计扩展名.
                            string extension = this.GetFileExtension(eachFile);
                            this.StatFileExtension(stat, extension);
                        }

                        // 记录文件.
                        this.RecordFilesInDirectory(eachDir, stat);
                    }
                }
            }
        }

        /// <summary>
        /// 删除解析完成的文件.
        /// </summary>
        /// <param name="file">文件路径.</param>
        private void DeleteHandledFiles(string file)
        {
            try
            {
                // 删除处理完的数据
                if (System.IO.File.Exists(file))
                {
                    LisRecorder.RecordInfo(this.internalLogger, "begin delete message {0}.", file);

                    // The message file and its image folder are removed only while the message
                    // file still exists. If the backup already moved the message file, this method
                    // does nothing, including for the image folder.
                    FileInfo msgFileInfo = new FileInfo(file);
                    string msgFileName = msgFileInfo.Name.Replace(msgFileInfo.Extension, string.Empty);
                    string imFilePath = Path.Combine(this.envir.RecvDir, "ImDt", msgFileName);

                    // 删除MSG文件.
                    FileSystemOperator.DeleteFile(file);

                    // 散点文件都可以删除
                    if (System.IO.Directory.Exists(imFilePath))
                    {
                        LisRecorder.RecordInfo(this.internalLogger, "begin delete imgs of message {0}.", file);
                        FileSystemOperator.DeleteDir(imFilePath, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 获取LisMsg文件.
        /// </summary>
        /// <returns>Lis文件清单.</returns>
        private string[] FetchLisMsgFiles()
        {
            // Only the top level of RecvDir is searched. A missing directory throws, and the outer
            // loop in OnHandleRecevie catches that.
            return Directory.GetFiles(this.envir.RecvDir, string.Format("*.{0}", suffix), SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// 创建目录.
        /// </summary>
        private void CreateCommunicationDir()
        {
            try
            {
                // 反向的，因为发送目录的权限和过程与我们不一致.
                bool isSendShared = this.CreateShareDir(this.envir.SendDir);

                // 接收路径设置.
                bool isRecvShared = this.CreateShareDir(this.envir.RecvDir);

                // 全局重置.
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(this.Syncobject, ref lockTaken);
                    this.isCreateShareDirSuccess = isSendShared ? isRecvShared : false;
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(this.Syncobject);
                }
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 处理来自HEMA仪器的数据.
        /// </summary>
        /// <param name="convertor">转换.</param>
        /// <param name="tcontroller">协议控制器.</param>
        /// <param name="msg">消息.</param>
        /// <param name="filePath">文件路径.</param>
        private void HandleMessage(ILisObjectConvertor convertor, IProtocolController tcontroller, LisMessage msg, string filePath)
        {
            // 将消息转换.
            object objMsg = convertor.ToObject(msg, filePath);
            // A message that cannot be converted is only logged; the caller still backs up and
            // deletes its file.
            if (objMsg == null)
            {
                LisRecorder.RecordInfo(this.internalLogger, " the message convert to object is failed");
                return;
            }

            LisRecorder.RecordInfo(this.internalLogger, " the message ID is {0}, type is {1}, query is {2}", msg.MsgId, msg.MsgType, objMsg.ToString());

            // Results wait for the image folder to settle before the event fires, so subscribers
            // can read the images. Queries take the request/response path, and any other message
            // type is logged and dropped.
            if (msg.MsgType == LisMsgType.Evt)
            {
                // HEMA消息到达后，图片与散点数据在分配的目录中.
                this.DetectResultCommunicationFinished(filePath);
                // The raw datagrams go to subscribers in a new list; the byte arrays inside are
                // the same objects.
                ResultArrivedEventArgs resultArrivedEvtArgs = new ResultArrivedEventArgs(objMsg, new List<byte[]>(msg.RawMessage));
                this.OnResultArrived(this, resultArrivedEvtArgs);
            }
            else if (msg.MsgType == LisMsgType.Cmd)
            {
                this.OnHandleQurey(convertor, tcontroller, objMsg, msg.MsgId);
            }
        }

        /// <summary>
        /// 进行结果数据的处理.
        /// </summary>
        /// <param name="convertor">转换器.</param>
        /// <param name="tcontroller">协议控制器.</param>
        /// <param name="qurey">询问请求.</param>
        /// <param name="msgId">请求ID.</param>
        private void OnHandleQurey(ILisObjectConvertor convertor, IProtocolController tcontroller, object qurey, int msgId)
        {
            LisMessage reponse = null;
            // Subscribers answer by setting args.Response and then the wait handle. The handle is
            // closed in finally on every path, so it must be signalled before this method returns.
            QueryArrivedEventArgs args = new QueryArrivedEventArgs(qurey);
            try
            {
                this.OnQueryArrived(this, args);

                LisRecorder.RecordInfo(this.internalLogger, "wait the qurey response!");

                bool success = false;
                // Waits in 500 ms slices so cancellation is noticed within about half a second.
                // There is no other timeout, so a subscriber that never signals keeps the worker
                // here until close.
                while (!this.worker.CancellationPending && !success)
                {
                    success = args.WaitHandler.WaitOne(500);
                }

                object response = args.Response;

                // No reply is written when cancelled or when the subscriber left Response null.
                if (!success || response == null)
                {
                    return;
                }

                // 组装协议
                reponse = tcontroller.CreateEmptyMsg();
                reponse.MsgId = msgId;
                reponse.MsgType = LisMsgType.Ack;
                if (!convertor.ToMessage(response, reponse))
                {
                    LisRecorder.RecordInfo(this.internalLogger, "response to message is  failed!");
                    return;
                }

                // to send the reponse
                string reponseFile = this.CreateReponseFileNameByTime();
                // Written straight into SendDir under a timestamped name; a write failure shows
                // only in LastErrorCode.
                tcontroller.Write(reponse, reponseFile);

                if (tcontroller.LastErrorCode == LisErrorCode.Success)
                {
                    // Copied rather than moved, so the reply stays in SendDir while a duplicate
                    // goes into the dated backup folder for SendDir.
                    this.BackupXpertToHemaMsgFile(reponseFile);
                    LisRecorder.RecordInfo(this.internalLogger, "send response is success!");
                }
                else
                {
                    LisRecorder.RecordInfo(this.internalLogger, "send response is failed,error code is {0}!", tcontroller.LastErrorCode);
                }
            }
            finally
            {
                args.WaitHandler.Close();
            }
        }

        /// <summary>
        /// 检测通讯是否成功完成.
        /// </summary>
        /// <param name="msgFilePath">文件路径.</param>
        private void DetectResultCommunicationFinished(string msgFilePath)
        {
            if (string.IsNullOrEmpty(msgFilePath))
            {
                // 无效的参数.
                return;
            }

            // Stopwatch.
            Stopwatch watch = new Stopwatch();

            // 图片文件目录.
            string example = string.Empty;

            // 扫描图片目录存在标记.如空演算的无图形
            bool isResultimgs = false;
            try
            {
                // 这里计数超时时间.
                LisRecorder.RecordInfo(this.internalLogger, "Hema begin detect directory graph for {0}.", msgFilePath);

                // Phase one polls every 10 ms, for up to HemaGraphTimeout (3000 ms), for the image
                // folder to appear. Phase two watches it, subfolders included, until 3000 ms pass
                // with no change.
                example = this.GetImageFilePath(msgFilePath);

                // 如果图片文件无法获得, 直接返回.
                if (string.IsNullOrEmpty(example))
                {
                    LisRecorder.RecordInfo(this.internalLogger, "Hema detect image fail for get image directory of {0}.", msgFilePath);
                    return;
                }

                // 检测这个目录直到存在.
                int timeoutTime = HemaGraphTimeout;

                // 启动的时间.
                Stopwatch watchImg = new Stopwatch();
                watchImg.Start();

                // 扫描直到文件存在或者超时.
                bool waitDirExists = false;
                while (!waitDirExists)
                {
                    // The flag latches once the folder is seen. The loop ends on that or on
                    // timeout, so a run without images costs about 3 s.
                    isResultimgs = isResultimgs || Directory.Exists(example);

                    bool dirWaitTimeout = watchImg.ElapsedMilliseconds > timeoutTime;
                    waitDirExists = isResultimgs || dirWaitTimeout;

                    if (!waitDirExists)
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }

                watchImg.Stop();

                if (isResultimgs)
                {
                    // IMDT中的文件目录监控.
                    string waitPath = example;
                    // Only phase two is timed for the log; when no folder appeared, the logged
                    // time is 0 ms.
                    watch.Start();

                    // 监控参数.
                    WatcherChangeTypes flag = WatcherChangeTypes.All;
                    // The watcher starts after the folder was found, so earlier changes are not
                    // observed. Each wait restarts the 3000 ms window.
                    using (FileSystemWatcher watcherGif = new FileSystemWatcher(waitPath))
                    {
                        // 详细监控.
                        watcherGif.IncludeSubdirectories = true;

                        // 循环监控，直到一段时间内目录不再发生改变.
                        bool handled = false;
                        // Ends at the first wait that times out. Example: files written 0.5 s and
                        // 1.2 s after watching starts end the wait at about 4.2 s. Continuous
                        // writes have no upper bound, and cancellation is not checked here.
                        do
                        {
                            WaitForChangedResult result = watcherGif.WaitForChanged(flag, timeoutTime);
                            bool waitTimeout = result.TimedOut;
                            handled = handled || waitTimeout;
                        }
                        while (!handled);
                    }
                }
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                // 记录执行状态.
                watch.Stop();
                LisRecorder.RecordInfo(
                    this.internalLogger,
                    "Hema end detect directory graph for {0}, used {1} ms, image directory {2} {3}.",
                    msgFilePath,
                    watch.ElapsedMilliseconds,
                    example,
                    isResultimgs ? "created" : "not created");
            }
        }

        /// <summary>
        /// 备份Xpert仪器发送的全部文件.
        /// </summary>
        /// <param name="srcMsgFilesPath">msg文件.</param>
        private void BackupXpertToHemaMsgFile(string srcMsgFilesPath)
        {
            if (string.IsNullOrEmpty(srcMsgFilesPath))
            {
                return;
            }

            try
            {
                // Goes to <backup root>\<yyyy-MM-dd>\<SendDir name>, next to the receive-side
                // backup for the same day.
                string backupDirPath = this.PrePareDataBackupDir(this.envir.SendDir);

                FileSystemOperator.CopyFile(srcMsgFilesPath, Path.Combine(backupDirPath, Path.GetFileName(srcMsgFilesPath)), true, true);
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 备份目录.
        /// </summary>
        /// <param name="dataDirPath">数据目录.</param>
        /// <returns>目录.</returns>
        private string PrePareDataBackupDir(string dataDirPath)
        {
            // Empty input yields an empty path.
            if (string.IsNullOrEmpty(dataDirPath))
            {
                return string.Empty;
            }

            DirectoryInfo dataDir = new DirectoryInfo(dataDirPath);
            // The folder is named by the date of DateTimeHelper.Now and the data directory's last
            // segment. Receive and send backups for one day therefore sit side by side.
            string backupDirPath = Path.Combine(this.dataBackupDirPath, string.Format("{0:yyyy-MM-dd}", DateTimeHelper.Now), dataDir.Name);

            if (!Directory.Exists(backupDirPath))
            {
                FileSystemOperator.CreateDir(backupDirPath, true);
            }

            return backupDirPath;
        }

        /// <summary>
        /// 创建以当前时间命名的Response File.
        /// </summary>
        /// <returns>文件路径.</returns>
        private string CreateReponseFileNameByTime()
        {
            try
            {
                // 确保目录存在.
                if (!Directory.Exists(this.envir.SendDir))
                {
                    FileSystemOperator.CreateDir(this.envir.SendDir, true, true);
                }

                // The name is 16 digits (year, month, day, hour, minute, second, hundredths) plus
                // .lis2msg, the same suffix the receive side polls for. Two calls within one
                // hundredth of a second produce the same path.
                string fileName = string.Format("{0:yyyyMMddHHmmssff}.{1}", DateTime.Now, suffix);
                return FileSystemOperator.CombinePath(this.envir.SendDir, fileName);
            }
            catch (Exception ex)
            {
                LisRecorder.RecordInfo(this.internalLogger, ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }

            // Empty signals that a non-critical exception was logged.
            return string.Empty;
        }

        /// <summary>
        /// 记录状态.
        /// </summary>
        /// <param name="directory">目录.</param>
        /// <param name="result">结果.</param>
        /// <param name="executeTime">执行时间.</param>
        private void RecordNetExecuteStatus(string directory, bool result, long executeTime)
        {
            // 判断记录日志的条件:
            // 1: 第一个日志.
            // 2: 超时门限.
            // 3: 超过最大时间.
            bool needRecord = false;

            // The count is read before the increment, so the first two calls (count 0 and 1) are
            // always logged. These are the first poll's send and receive directories.
            long count = Interlocked.Read(ref this.netExecuteCounter);
            needRecord = needRecord || count <= 1;

            // The counter stops at long.MaxValue instead of wrapping.
            if (count < long.MaxValue)
            {
                Interlocked.Increment(ref this.netExecuteCounter);
            }

            long orgMaxExecuteTime = Interlocked.Read(ref this.maxNetExecuteTime);

            // 找最大值.
            bool needChangeMaxExecuteTime = executeTime > orgMaxExecuteTime;

            // 打印到秒.
            long orgMaxExecuteTimeSecond = orgMaxExecuteTime / 1000;
            // Example: with a previous maximum of 2400 ms, a 2900 ms call is not logged because
            // both round down to 2 s, yet it still raises the maximum. A later 3100 ms call is
            // logged, since 3 s is more than 2 s. Calls under LongOptTimeThreshold never qualify
            // under this rule.
            long executeTimeSecond = executeTime / 1000;

            // 秒以下的精度去掉，不会导致任何问题.
            needRecord = needRecord || executeTime >= LongOptTimeThreshold && orgMaxExecuteTimeSecond < executeTimeSecond;

            if (needChangeMaxExecuteTime)
            {
                Interlocked.Exchange(ref this.maxNetExecuteTime, executeTime);
            }

            LisRecorder.RecordInfoIf(needRecord, this.internalLogger, "Set share dir {0}, isOK : {1}, used {2} ms.", directory, result, executeTime);
        }
    }
}
