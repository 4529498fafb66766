/*
 * Runs the diskpart tool on a timer to judge whether a mirrored volume is healthy, and keeps the
 * verdict in a flag that callers read through GetRAID1Status. Init reads DiskConfig, starts the
 * timer and sets the header and property texts the parsers search for. Each tick goes through
 * StartScanDisk, which runs "list volume" and turns the table into VolumeInfo rows. If a row has
 * type "Mirror", it runs "select volume N" and "detail volume", and turns the disk table and "name
 * : value" lines into a VolumeDetail. Table columns are cut at the offsets of the dashed separator
 * line under each header. Once a scan finds the mirror unhealthy, later scans are skipped, and
 * Uninit disposes the timer.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Diagnostics;
using System.IO;

namespace Quavito.Hematology.DiskManagement
{
    /// <summary>
    /// Periodically checks the state of the RAID1 (mirror) volume through diskpart.
    /// </summary>
    public class DiskCheckManageApp
    {
        /// <summary>
        /// Created only in Init when disk checking is enabled, and disposed by Uninit; its callback
        /// is the only shown route into StartScanDisk.
        /// </summary>
        private MRNoreentrancyTimer diskCheckTimer;
        /// <summary>
        /// Header text that ResolveVolumeInfo searches for to find where the "list volume" table
        /// starts; set in Init.
        /// </summary>
        string volumeColName = string.Empty;
        /// <summary>
        /// Header text that ResolveDiskInfo searches for to find the disk table inside "detail
        /// volume" output.
        /// </summary>
        string diskColName = string.Empty;
        /// <summary>
        /// These property names are prefixes that ResolveVolumeDetail matches with StartsWith
        /// against each output line; all are empty until Init runs with checking enabled.
        /// </summary>
        string ReadOnlyPropName = string.Empty;
        string HiddenPropName = string.Empty;
        string NoDefaultDriveLetterPropName = string.Empty;
        string ShadowCopyPropName = string.Empty;
        string OfflinePropName = string.Empty;
        string BitLockerEncryptedPropName = string.Empty;
        string InstallablePropName = string.Empty;
        string VolumeCapacityPropName = string.Empty;
        string VolumeFreeSpacePropName = string.Empty;
        /// <summary>
        /// A disk whose Status column differs from this text makes StartScanDisk report the mirror
        /// as unhealthy.
        /// </summary>
        string OnLinePropName = string.Empty;
        /// <summary>
        /// Compared with the trimmed Type column of each volume row to pick the mirrored volume.
        /// </summary>
        string MirrorPropName = string.Empty;

        /// <summary>
        /// 4 * 60 * 60 * 1000 is 14,400,000, which is four hours counted in milliseconds; it is
        /// kept when the configured interval is zero or negative.
        /// </summary>
        int checklInterval = 4 * 60 * 60 * 1000;
        /// <summary>
        /// Starts true, so GetRAID1Status reports healthy before the first scan finishes; once a
        /// scan sets it false, StartScanDisk returns early from then on, so it never turns true
        /// again for this instance.
        /// </summary>
        bool raid1Status = true;
        /// <summary>
        /// Volume states that StartScanDisk still counts as healthy; a mirror that is rebuilding is
        /// not reported as failed.
        /// </summary>
        const string HealthyStateName = "Healthy";
        const string RebuildStateName = "Rebuild";

        /// <summary>
        /// Application install dir.
        /// </summary>
        string installDir = string.Empty;

        /// <summary>
        /// The install directory is the base for locating the bundled diskpart executable in
        /// GetDiskpartFilePath.
        /// </summary>
        public DiskCheckManageApp(string installDir)
        {
            this.installDir = installDir;
        }

        /// <summary>
        /// Gets the RAID1 status.
        /// </summary>
        /// <returns></returns>
        public bool GetRAID1Status()
        {
            // Returns the result of the latest scan without running one; true also when no
            // mirrored volume was found.
            return raid1Status;
        }

        public void Init()
        {
            // Reads DiskConfig through the config service; when IsEnableDiskCheck is false nothing
            // below runs, the timer stays null and the flag stays true.
            DiskConfig conf = ConfigProvider.ReadConfig<DiskConfig>();
            if(conf.IsEnableDiskCheck)
            {
                // Only a positive configured interval replaces the default, so 0 or a negative
                // value keeps four hours.
                if (conf.CheckInterval > 0)
                {
                    this.checklInterval = conf.CheckInterval;
                }
                // The timer calls CompTimerCallBack with a null state; the third argument is 0 and
                // the period is the chosen interval.
                diskCheckTimer = new MRNoreentrancyTimer(CompTimerCallBack, null, 0, checklInterval);

                #region get Volume Prop Info
                /*
                     Volume ###      Ltr  Label        Fs     Type        Size     Status     Info
                    ----------  ---  -----------  -----  ----------  -------  ---------  --------
                    Volume 0     C   WIN7X64      NTFS   Simple      475 GB  Healthy    System
                    Volume 1     D                NTFS   Partition   465 GB  Healthy    Boot
                    Volume 2     E   Backups      NTFS   Simple      931 GB  Healthy
                    Volume 3         DRIVER       FAT32  Partition    98 MB  Healthy
                    Volume 4         Dimage       FAT32  Partition    98 MB  Healthy
                    Volume 5     F   DATA-Backup  NTFS   Mirror      931 GB  Healthy


                    */
                volumeColName = "Volume ###";
                // Matches the header of the disk table printed by "detail volume", as in the
                // sample below.
                diskColName = "Disk ###";
                ReadOnlyPropName = "Read-only";
                HiddenPropName = "Hidden";
                NoDefaultDriveLetterPropName = "No Default Drive Letter";
                ShadowCopyPropName = "Shadow Copy";
                OfflinePropName = "Offline";
                BitLockerEncryptedPropName = "BitLocker Encrypted";
                InstallablePropName = "Installable";
                VolumeCapacityPropName = "Volume Capacity";
                VolumeFreeSpacePropName = "Volume Free Space";
                // Matches the Type column of a mirrored volume, for example the "Mirror" row for
                // Volume 5 in the sample above.
                MirrorPropName = "Mirror";
                #endregion get Volume Prop Info

                #region get Disk Prop Info

                /*

                    Disk 0    Online        476 GB      0 B        *		
                    Disk 1    Online        465 GB      0 B	
                    Disk 2    Online        931 GB   4096 KB        *		
                    */
                OnLinePropName = "Online";
                #endregion get Disk Prop Info
            }
        }

        /// <summary>
        /// Disposes and clears the timer; calling it again, or after Init ran with checking
        /// disabled, does nothing.
        /// </summary>
        public void Uninit()
        {
            if (diskCheckTimer != null)
            {
                diskCheckTimer.Dispose();
                diskCheckTimer = null;
            }
        }

        /// <summary>
        /// Timer callback; the state argument is ignored.
        /// </summary>
        private void CompTimerCallBack(object state)
        {
            this.StartScanDisk();
        }

        /// <summary>
        /// One scan: list volumes, find the first mirrored one, read its details, and set
        /// raid1Status from its status and its disks.
        /// </summary>
        private void StartScanDisk()
        {
            try
            {
                // A false flag from an earlier scan stops every later scan at this point, since
                // nothing else shown sets it back to true.
                if (!this.raid1Status)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RAID1 disk is in Unhealthy state in last scan,skip scan!");
                    return;
                }

                GenericLogger<TraceLogger>.RecordInfo("Start Disk Check");
                string cmd = "list volume";
                GenericLogger<TraceLogger>.RecordInfo("Excute " + cmd);
                // Returns an empty string if running diskpart failed with a non-critical error;
                // ResolveVolumeInfo then yields no rows and the scan goes to the no-mirror branch.
                string result = ExcuteDiskPartCmd(cmd);
                GenericLogger<TraceLogger>.RecordInfo("Excute Result:\r\n" + result);
                var volumeInfo = ResolveVolumeInfo(result);

                // Only the first volume of type "Mirror" is checked; any further mirrored volumes
                // are ignored.
                if (volumeInfo.Exists(p => p.Type == MirrorPropName))
                {
                    var diskVolume = volumeInfo.Find(p => p.Type == MirrorPropName);
                    // Takes the first run of digits in the description as the volume number; for
                    // "Volume 5" this gives "5", for "Volume 12" it gives "12". Without digits, no
                    // detail is read and raid1Status keeps its value.
                    Regex regex = new Regex("[0-9]+");
                    if (regex.IsMatch(diskVolume.VolumeDescription))
                    {
                        var volumeNum = regex.Match(diskVolume.VolumeDescription);
                        // Both commands go into one script so that "detail volume" applies to the
                        // volume just selected.
                        string detailCmd = "select volume " + volumeNum.Value + "\r\n";
                        detailCmd += "detail volume";
                        GenericLogger<TraceLogger>.RecordInfo("Excute " + detailCmd);
                        string detailResult = ExcuteDiskPartCmd(detailCmd);
                        GenericLogger<TraceLogger>.RecordInfo("Excute Result:\r\n" + detailResult);
                        // Parses the disk table and the property lines of the detail output; an
                        // empty output gives VolumeDetail.Empty with no disks.
                        var volumeDetailInfo = ResolveVolumeDetail(detailResult);

                        string checkResult = "IsMirror:True\r\n";
                        checkResult += "Status:" + diskVolume.Status + "\r\n";
                        checkResult += "Offline:" + volumeDetailInfo.Offline;
                        GenericLogger<TraceLogger>.RecordInfo("CheckResult:{0}", checkResult);

                        // Healthy only when the volume status is "Healthy" or "Rebuild" and no
                        // listed disk has a status other than "Online". An empty disk list passes
                        // the disk test, because Exists finds nothing.
                        if (((diskVolume.Status == HealthyStateName) || (diskVolume.Status == RebuildStateName)) && !volumeDetailInfo.DiskInfoList.Exists(p => p.Status != OnLinePropName))
                        {
                            this.raid1Status = true;
                        }
                        else
                        {
                            // Any other status, such as a failed mirror or one of its disks not
                            // online, marks RAID1 unhealthy and stops later scans.
                            this.raid1Status = false;
                        }
                    }
                }
                else
                {
                    // No mirrored volume in the list, including when diskpart output was empty, is
                    // logged as a failed check.
                    string checkResult = "IsMirror:False\r\n";
                    checkResult += "Status:Failed";
                    checkResult += "Offline:True";
                    GenericLogger<TraceLogger>.RecordInfo("CheckResult:{0}", checkResult);
                    // The flag is still set true here, so a machine without a mirror, or a scan
                    // that got no output, never blocks later scans.
                    this.raid1Status = true;
                }

                GenericLogger<TraceLogger>.RecordInfo("End Disk Check");
            }
            catch (Exception ex)
            {
                // Errors that ExceptionHelper.IsCritialException flags are rethrown from the timer
                // callback; all others are logged and leave raid1Status as it was.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                else
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
            }
        }


        /// <summary>
        /// Writes the commands to a temp file, runs diskpart with it as a script, and returns
        /// everything diskpart wrote to standard output, or an empty string after a logged
        /// non-critical error.
        /// </summary>
        private string ExcuteDiskPartCmd(string cmd)
        {
            try
            {
                // diskpart reads the commands from this file through its /s switch; the "\r\n"
                // between commands puts each one on its own line of the script.
                string cmdFile = Path.GetTempFileName();
                File.WriteAllText(cmdFile, cmd);

                System.Diagnostics.Process p = new Process();
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.WindowStyle = ProcessWindowStyle.Hidden;

                // Uses the diskpart copy under the install directory rather than one on the system
                // path.
                psi.FileName = this.GetDiskpartFilePath();
                // The path is quoted so that a temp folder containing spaces is still passed as
                // one argument.
                psi.Arguments = "/s \"" + cmdFile + "\"";
                psi.UseShellExecute = false;
                // Redirecting output requires UseShellExecute to be false; the text is what the
                // resolver methods parse.
                psi.RedirectStandardOutput = true;
                psi.CreateNoWindow = true;

                p.StartInfo = psi;
                p.Start();
                // Blocks the timer thread until diskpart exits; only then is the output stream
                // read to its end.
                p.WaitForExit();
                string outString = ReadStdStream(p.StandardOutput);
                File.Delete(cmdFile);
                return outString;
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                else
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    // An empty string is the failure value; callers parse it as output with no
                    // tables.
                    return string.Empty;
                }
            }

        }


        /// <summary>
        /// Reads the stream one character at a time until EndOfStream and returns the collected
        /// text; a null reader gives an empty string.
        /// </summary>
        private static string ReadStdStream(StreamReader stream)
        {
            if (null == stream)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            char[] charBuffer = new char[1];
            bool eof = false;
            // Checked before the first read, so a stream that is already at its end yields an
            // empty string.
            eof = stream.EndOfStream;
            while (!eof)
            {
                int charCount = stream.Read(charBuffer, 0, charBuffer.Length);
                for (int i = 0; i < charCount; i++)
                {
                    sb.Append(charBuffer[i]);
                }
                eof = stream.EndOfStream;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses the disk table in "detail volume" output. It skips lines until one contains "Disk
        /// ###", takes the next line as the dashed separator that sets the column spans, and parses
        /// later lines as rows until the first empty line. It returns an empty list for empty input
        /// or when no header is found.
        /// </summary>
        private List<DiskInfo> ResolveDiskInfo(string diskInfoline)
        {
            if (string.IsNullOrEmpty(diskInfoline))
            {
                return new List<DiskInfo>();
            }

            // Empty entries are kept here, unlike in ResolveVolumeInfo, because the blank line
            // after the last disk row is what ends the table before the property lines.
            var lines = diskInfoline.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            if (lines.Length > 0)
            {
                List<DiskInfo> diskInfoList = new List<DiskInfo>();
                Dictionary<string, PropStartEnd> propStartEndDic = new Dictionary<string, PropStartEnd>();
                bool isDiskInoBlock = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i];
                    // Lines before the header fail every test here and are skipped.
                    if (line == null || line.IndexOf(this.diskColName) >= 0 || propStartEndDic.Count != 0 || isDiskInoBlock)
                    {
                        if (line != null && line.IndexOf(this.diskColName) >= 0)
                        {
                            // The header line itself only opens the block; column spans come from
                            // the separator line that follows it.
                            isDiskInoBlock = true;
                        }
                        else
                        {
                            // In the sample output, the blank line after "Disk 2" stops parsing
                            // before the "Read-only" lines could be read as disk rows.
                            if (isDiskInoBlock && string.IsNullOrEmpty(line))
                            {
                                break;
                            }
                            else if (isDiskInoBlock && !string.IsNullOrEmpty(line))
                            {
                                // The first non-empty line after the header is taken as the
                                // separator. Each call cuts one dash run off the line, so the six
                                // spans are read left to right in this order.
                                if (propStartEndDic.Count == 0)
                                {
                                    propStartEndDic["Disk"] = GetPropStartEnd(ref line);
                                    propStartEndDic["Status"] = GetPropStartEnd(ref line);
                                    propStartEndDic["Size"] = GetPropStartEnd(ref line);
                                    propStartEndDic["Free"] = GetPropStartEnd(ref line);
                                    propStartEndDic["Dyn"] = GetPropStartEnd(ref line);
                                    propStartEndDic["Gpt"] = GetPropStartEnd(ref line);
                                    continue;
                                }
                                else
                                {
                                    DiskInfo diskInfo = new DiskInfo();
                                    diskInfo.DiskDescription = line.Substring(propStartEndDic["Disk"].StartPos, propStartEndDic["Disk"].Length).Trim();
                                    // Each span is relative to what is left after the previous
                                    // column, so the row is shortened by the same EndPos that
                                    // shortened the separator line.
                                    line = line.Substring(propStartEndDic["Disk"].EndPos);
                                    diskInfo.Status = line.Substring(propStartEndDic["Status"].StartPos, propStartEndDic["Status"].Length).Trim();
                                    line = line.Substring(propStartEndDic["Status"].EndPos);
                                    diskInfo.Size = line.Substring(propStartEndDic["Size"].StartPos, propStartEndDic["Size"].Length).Trim();
                                    line = line.Substring(propStartEndDic["Size"].EndPos);
                                    diskInfo.Free = line.Substring(propStartEndDic["Free"].StartPos, propStartEndDic["Free"].Length).Trim();
                                    line = line.Substring(propStartEndDic["Free"].EndPos);
                                    diskInfo.Dyn = line.Substring(propStartEndDic["Dyn"].StartPos, propStartEndDic["Dyn"].Length).Trim();
                                    line = line.Substring(propStartEndDic["Dyn"].EndPos);
                                    diskInfo.Gpt = line.Substring(propStartEndDic["Gpt"].StartPos, propStartEndDic["Gpt"].Length).Trim();

                                    // Rows are added in output order, one per disk that belongs to
                                    // the selected volume.
                                    diskInfoList.Add(diskInfo);
                                }
                            }
                        }
                    }
                }

                // Without a header the method returns a new empty list instead of the partly built
                // one.
                if (isDiskInoBlock)
                {
                    return diskInfoList;
                }
            }

            return new List<DiskInfo>();
        }


        /// <summary>
        /// Parses "list volume" output into one VolumeInfo per row below the "Volume ###" header,
        /// using the dashed separator to set the eight column spans, as in the sample below.
        /// </summary>
        private List<VolumeInfo> ResolveVolumeInfo(string volumeInfoLine)
        {
            /*
                Volume ###      Ltr  Label        Fs     Type        Size     Status     Info
                ----------  ---  -----------  -----  ----------  -------  ---------  --------
                Volume 0     C   WIN7X64      NTFS   Simple      475 GB  Healthy    System
                Volume 1     D                NTFS   Partition   465 GB  Healthy    Boot
                Volume 2     E   Backups      NTFS   Simple      931 GB  Healthy
                Volume 3         DRIVER       FAT32  Partition    98 MB  Healthy
                Volume 4         Dimage       FAT32  Partition    98 MB  Healthy
                Volume 5     F   DATA-Backup  NTFS   Mirror      931 GB  Healthy

                    
              */
            if (string.IsNullOrEmpty(volumeInfoLine))
            {
                return new List<VolumeInfo>();
            }

            // Empty entries are removed, so there is no blank line to end the table; every
            // non-empty line after the separator is parsed as a volume row.
            var lines = volumeInfoLine.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0)
            {
                List<VolumeInfo> volumeInfoList = new List<VolumeInfo>();
                Dictionary<string, PropStartEnd> propStartEndDic = new Dictionary<string, PropStartEnd>();
                bool isVolumeInoBlock = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    var line = lines[i];
                    // Lines before the header are skipped; after it, every line is handled by the
                    // branches below.
                    if (line.IndexOf(this.volumeColName) >= 0 || propStartEndDic.Count != 0 || isVolumeInoBlock)
                    {
                        if (line.IndexOf(this.volumeColName) >= 0)
                        {
                            isVolumeInoBlock = true;
                        }
                        else if (isVolumeInoBlock)
                        {
                            // The separator comes right after the header; its dash runs give the
                            // spans of Volume, Ltr, Label, Fs, Type, Size, Status and Info in that
                            // order.
                            if (propStartEndDic.Count == 0)
                            {
                                propStartEndDic["Volume"] = GetPropStartEnd(ref line);
                                propStartEndDic["Ltr"] = GetPropStartEnd(ref line);
                                propStartEndDic["Label"] = GetPropStartEnd(ref line);
                                propStartEndDic["Fs"] = GetPropStartEnd(ref line);
                                propStartEndDic["Type"] = GetPropStartEnd(ref line);
                                propStartEndDic["Size"] = GetPropStartEnd(ref line);
                                propStartEndDic["Status"] = GetPropStartEnd(ref line);
                                propStartEndDic["Info"] = GetPropStartEnd(ref line);
                                continue;
                            }
                            else
                            {
                                VolumeInfo volumeInfo = new VolumeInfo();
                                volumeInfo.VolumeDescription = line.Substring(propStartEndDic["Volume"].StartPos, propStartEndDic["Volume"].Length).Trim();
                                // Each span is measured from the remainder left after the previous
                                // column, so the row is cut in step with the separator line.
                                line = line.Substring(propStartEndDic["Volume"].EndPos);
                                volumeInfo.Ltr = line.Substring(propStartEndDic["Ltr"].StartPos, propStartEndDic["Ltr"].Length).Trim();
                                line = line.Substring(propStartEndDic["Ltr"].EndPos);
                                volumeInfo.Label = line.Substring(propStartEndDic["Label"].StartPos, propStartEndDic["Label"].Length).Trim();
                                line = line.Substring(propStartEndDic["Label"].EndPos);
                                volumeInfo.Fs = line.Substring(propStartEndDic["Fs"].StartPos, propStartEndDic["Fs"].Length).Trim();
                                line = line.Substring(propStartEndDic["Fs"].EndPos);
                                volumeInfo.Type = line.Substring(propStartEndDic["Type"].StartPos, propStartEndDic["Type"].Length).Trim();
                                line = line.Substring(propStartEndDic["Type"].EndPos);
                                volumeInfo.Size = line.Substring(propStartEndDic["Size"].StartPos, propStartEndDic["Size"].Length).Trim();
                                line = line.Substring(propStartEndDic["Size"].EndPos);
                                volumeInfo.Status = line.Substring(propStartEndDic["Status"].StartPos, propStartEndDic["Status"].Length).Trim();
                                line = line.Substring(propStartEndDic["Status"].EndPos);
                                // The last span comes from a dash run with no space after it, so
                                // its Length is one less than its run of dashes (see
                                // GetPropStartEnd).
                                volumeInfo.Info = line.Substring(propStartEndDic["Info"].StartPos, propStartEndDic["Info"].Length).Trim();

                                volumeInfoList.Add(volumeInfo);
                            }
                        }
                    }
                }
                // Output without a volume header gives an empty list, which StartScanDisk treats
                // as no mirrored volume.
                if (isVolumeInoBlock)
                {
                    return volumeInfoList;
                }
            }

            return new List<VolumeInfo>();
        }



        /// <summary>
        /// Builds a VolumeDetail from "detail volume" output: the disk table through
        /// ResolveDiskInfo and the "name : value" property lines through GetLineValue.
        /// </summary>
        private VolumeDetail ResolveVolumeDetail(string volumeDetailLine)
        {
            if (string.IsNullOrEmpty(volumeDetailLine))
            {
                // Empty output, such as after a failed diskpart run, gives an empty detail with no
                // disks.
                return VolumeDetail.Empty();
            }
            /*
                DISKPART> detail volume

                    Disk ###  Status         Size     Free     Dyn  Gpt
                    --------  -------------  -------  -------  ---  ---
                    * Disk 0    Online        476 GB      0 B        *
                    * Disk 2    Online        931 GB   4096 KB        *

                    Read-only              : No
                    Hidden                 : No
                    No Default Drive Letter: No
                    Shadow Copy            : No
                    Offline                : No
                    BitLocker Encrypted    : No
                    Installable            : Yes
                    Volume Capacity        : 999 GB
                    Volume Free Space      : 997 GB
*/

            VolumeDetail volumeDetail = new VolumeDetail();
            // ResolveDiskInfo gets the whole output and finds the disk table itself.
            volumeDetail.DiskInfoList = this.ResolveDiskInfo(volumeDetailLine);

            var lines = volumeDetailLine.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0)
            {
                foreach (var line in lines)
                {
                    // Each line is matched against the property names as prefixes in this order,
                    // and the first match sets its field. A property missing from the output
                    // leaves its field null.
                    if (line.StartsWith(this.ReadOnlyPropName))
                    {
                        volumeDetail.ReadOnly = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.HiddenPropName))
                    {
                        volumeDetail.Hidden = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.NoDefaultDriveLetterPropName))
                    {
                        volumeDetail.NoDefaultDriveLetter = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.ShadowCopyPropName))
                    {
                        volumeDetail.ShadowCopy = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.OfflinePropName))
                    {
                        volumeDetail.Offline = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.BitLockerEncryptedPropName))
                    {
                        volumeDetail.BitLockerEncrypted = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.InstallablePropName))
                    {
                        volumeDetail.Installable = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.VolumeCapacityPropName))
                    {
                        volumeDetail.VolumeCapacity = GetLineValue(line, ":");
                        continue;
                    }
                    if (line.StartsWith(this.VolumeFreeSpacePropName))
                    {
                        volumeDetail.VolumeFreeSpace = GetLineValue(line, ":");
                        continue;
                    }
                }
            }

            return volumeDetail;
        }

        /// <summary>
        /// Returns the trimmed text after the first occurrence of split; "Offline                :
        /// No" gives "No". It returns an empty string if either argument is empty, the separator is
        /// absent, or the separator is the last character.
        /// </summary>
        private string GetLineValue(string line, string split)
        {
            if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(split))
            {
                return string.Empty;
            }

            var pos = line.IndexOf(split);
            // A separator at the last position would leave nothing after it, so empty is returned
            // instead of an empty substring.
            if (pos < 0 || pos == line.Length - 1)
            {
                return string.Empty;
            }
            return line.Substring(pos + 1, line.Length - pos - 1).Trim();
        }


        /// <summary>
        /// Finds the next run of dashes in a separator line, returns its start, end and length, and
        /// cuts the line at the end so the next call finds the next run. With "--------
        /// -------------" the first call gives start 0, end 8, length 8 and leaves "
        /// -------------". The second call gives start 2 and, with no space after the dashes, end
        /// 14 and length 12.
        /// </summary>
        private PropStartEnd GetPropStartEnd(ref string Line)
        {
            PropStartEnd propStartEnd = new PropStartEnd();
            // Positions are relative to the current remainder, not to the original line; this is
            // why rows are cut with the same successive offsets.
            propStartEnd.StartPos = Line.IndexOf("-");
            if (propStartEnd.StartPos >= 0)
            {
                propStartEnd.EndPos = Line.IndexOf(" ", propStartEnd.StartPos);
                if (propStartEnd.EndPos < 0)
                {
                    // With no space after the last run, the end is the last character, so that
                    // column's span is one character shorter than its dashes.
                    propStartEnd.EndPos = Line.Length - 1;
                }
                if (propStartEnd.EndPos > propStartEnd.StartPos)
                {
                    propStartEnd.Length = propStartEnd.EndPos - propStartEnd.StartPos;
                    // The remainder starts at the space after the run, which is where the next
                    // call starts searching.
                    Line = Line.Substring(propStartEnd.EndPos);
                    return propStartEnd;
                }
                // A zero span is returned, and the line is left as it was, when there is no dash
                // or the run is too short to span anything. Row parsing then takes an empty value
                // for that column and does not advance.
                return propStartEnd.Empty();
            }
            return propStartEnd.Empty();
        }

        /// <summary>
        /// The executable is expected at "&lt;installDir&gt;\Diskpart\Diskpart.exe".
        /// </summary>
        private string GetDiskpartFilePath()
        {
            return Path.Combine(this.installDir, "Diskpart", "Diskpart.exe");
        }
    }

    /// <summary>
    /// One row of "list volume" output, each field the trimmed text of its column; StartScanDisk
    /// uses Type, Status and VolumeDescription.
    /// </summary>
    public struct VolumeInfo
    {
        public string VolumeDescription;
        public string Ltr;
        public string Label;
        public string Fs;
        public string Type;
        public string Size;
        public string Status;
        public string Info;

        public static VolumeInfo Empty()
        {
            VolumeInfo info = new VolumeInfo();
            info.VolumeDescription = string.Empty;
            info.Ltr = string.Empty;
            info.Label = string.Empty;
            info.Fs = string.Empty;
            info.Type = string.Empty;
            info.Size = string.Empty;
            info.Status = string.Empty;
            info.Info = string.Empty;
            return info;
        }
    }

    /// <summary>
    /// Parsed "detail volume" output: the disks under the selected volume plus the property values
    /// as text, for example "No" or "999 GB".
    /// </summary>
    public struct VolumeDetail
    {
        /// <summary>
        /// Disks listed for the selected volume; StartScanDisk requires every entry's Status to be
        /// "Online".
        /// </summary>
        public List<DiskInfo> DiskInfoList;

        public string ReadOnly;
        public string Hidden;
        public string NoDefaultDriveLetter;
        public string ShadowCopy;
        public string Offline;
        public string BitLockerEncrypted;
        public string Installable;
        public string VolumeCapacity;
        public string VolumeFreeSpace;

        public static VolumeDetail Empty()
        {
            VolumeDetail info = new VolumeDetail();
            info.DiskInfoList = new List<DiskInfo>();
            info.ReadOnly = string.Empty;
            info.Hidden = string.Empty;
            info.NoDefaultDriveLetter = string.Empty;
            info.ShadowCopy = string.Empty;
            info.Offline = string.Empty;
            info.BitLockerEncrypted = string.Empty;
            info.VolumeCapacity = string.Empty;
            info.VolumeFreeSpace = string.Empty;
            return info;
        }
    }
    /// <summary>
    /// One row of the disk table under "detail volume"; Status is compared against "Online".
    /// </summary>
    public struct DiskInfo : IEquatable<DiskInfo>
    {
        public string DiskDescription;
        public string Status;
        public string Size;
        public string Free;
        public string Dyn;
        public string Gpt;

        public static DiskInfo Empty()
        {
            DiskInfo info = new DiskInfo();
            info.DiskDescription = string.Empty;
            info.Dyn = string.Empty;
            info.Free = string.Empty; 
            return info;
        }

        /// <summary>
        /// Two disks are equal when all six text fields match with ordinal string equality.
        /// </summary>
        public bool Equals(DiskInfo other)
        {
            if(this.DiskDescription == other.DiskDescription 
                && this.Dyn == other.Dyn 
                && this.Free == other.Free
                && this.Gpt == other.Gpt
                && this.Status == other.Status
                && this.Size == other.Size)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Span of one column found in the dashed separator line; StartPos and EndPos are relative to
    /// what was left of the line after the previous column.
    /// </summary>
    public struct PropStartEnd
    {
        public int StartPos;
        public int Length;
        public int EndPos;

        /// <summary>
        /// An instance method that returns a new all-zero span; it does not change the value it is
        /// called on.
        /// </summary>
        public PropStartEnd Empty()
        {
            PropStartEnd info = new PropStartEnd();
            info.StartPos = 0;
            info.EndPos = 0;
            info.Length = 0;
            return info;
        }
    }
}
