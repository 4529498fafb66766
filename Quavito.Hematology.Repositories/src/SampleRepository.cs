/*
 * Saves and restores the third-party scanning part of a sample. Observations, their WBC cell
 * categories, their morphology entries and the test's frames become column-keyed parameter rows
 * that are inserted into a snapshot DataSet, and frame images are copied into a per-day, per-test
 * folder under DataPath. The base observation row is written first, then its child rows, which are
 * keyed by the observation's Identifier; frame rows are keyed by the test's Identifier. Reading
 * runs the other way: observation rows are queried by test key, each typed observation is rebuilt,
 * attached to its test and filled from its columns. Numbers held as object are stored as
 * invariant-culture strings so they parse back the same under any culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    internal partial class SampleRepository : ARBaseRepository<ISample, SampleModifiedInfo>,
                                      ISampleRepository,
                                      ISampleStatisticRepository,
                                      IDisposable
    {
        #region Field
        
        private const string DeleteGraphWorkerName = "SampleRepository.DeleteGraphWorker";
        internal const string QueryFilterInstrumentSerialNoPrefix = "@FilterInstrumentSerialNo";

        private SampleGraphicCache sampleGraphicCache;
        private bool isDisposed;
        #endregion

        #region Third party scanning

        /// <summary>
        /// Maps the runtime class of an observation to the integer written to its Type column.
        /// CreateHemaScanningObservation switches on the same enum when rows are read back, so the
        /// two mappings must stay in step. Any class outside the four handled here throws instead
        /// of being stored under a guessed type.
        /// </summary>
        private ThirdPartyScanningObservationType GetType(ThirdPartyScanningObservationBase observation)
        {
            if (observation is ThirdPartyScanningWbcObservation)
            {
                return ThirdPartyScanningObservationType.Wbc;
            }

            if (observation is ThirdPartyScanningRbcObservation)
            {
                return ThirdPartyScanningObservationType.Rbc;
            }

            if (observation is ThirdPartyScanningPltObservation)
            {
                return ThirdPartyScanningObservationType.Plt;
            }

            if (observation is ThirdPartyScanningOtherObservation)
            {
                return ThirdPartyScanningObservationType.Other;
            }

            throw new InvalidOperationException("Unrecogonized observation type");
        }

        /// <summary>
        /// Only HemaScanningCellCategoryFrame instances get CellCategory; every other frame class
        /// is stored as Base.
        /// </summary>
        private ThirdPartyScanningFrameType GetScanningFrameType(ThirdPartyScanningFrame frame)
        {
            if (frame is HemaScanningCellCategoryFrame)
            {
                return ThirdPartyScanningFrameType.CellCategory;
            }

            return ThirdPartyScanningFrameType.Base;
        }

        private string GetFrameImageFormat(ThirdPartyScanningFrameImage image)
        {
            try
            {
                // Path.GetExtension keeps the leading dot, so a path ending in "a.png" gives
                // ".png". A path with no extension gives an empty string.
                return Path.GetExtension(image.Path);
            }
            catch(Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // Non-critical failures are logged and the format falls back to an empty string,
                // so the frame row is still written and a copied image then has no extension.
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes one frame row per frame of the test. Rows are keyed by the test's Identifier and
        /// not by an observation.
        /// </summary>
        private void FillThirdPartyScanningFramesToSnapshot(ThirdPartyScanningTest test, DataSet snapshot)
        {
            string testKey = test.Identifier;
            List<ThirdPartyScanningFrame> frmaes = test.FramesInternal;
            Dictionary<string, DbParameter> rowParameters = new Dictionary<string, DbParameter>();
            for(int i = 0; i < frmaes.Count; i++)
            {
                ThirdPartyScanningFrame frame = frmaes[i];
                ThirdPartyScanningFrameImage image = frame.Image;
                ThirdPartyScanningFrameType frameType = GetScanningFrameType(frame);
                #region Fill data
                // The dictionary is reused for every frame, so it must be emptied first. Otherwise
                // Add would throw on the keys left over from the previous frame.
                rowParameters.Clear();
                rowParameters.Add("TestKey", DataAccess.CreateParameter("@TestKey", DbType.String, testKey));
                rowParameters.Add("Identifier", DataAccess.CreateParameter("@Identifier", DbType.String, frame.Identifier));
                // The list index is stored as FrameOrder, so the first frame gets 0 and the third
                // gets 2. This keeps the order of FramesInternal in the row data.
                rowParameters.Add("FrameOrder", DataAccess.CreateParameter("@FrameOrder", DbType.Int32, i));
                rowParameters.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, (int)frameType));
                rowParameters.Add("State", DataAccess.CreateParameter("@State", DbType.Int32, (int)frame.State));
                rowParameters.Add("ImageFormat", DataAccess.CreateParameter("@ImageFormat", DbType.String, GetFrameImageFormat(image)));
                #endregion

                // InsertRow receives the target table, the column-keyed parameters and the
                // snapshot, so rows are collected in the DataSet rather than executed one by one
                // here.
                InsertRow(this.hemaScanningFrameTable, rowParameters, snapshot);
            }
        }

        /// <summary>
        /// FillBasic writes the shared observation row first, then the two child writers run. Each
        /// `as` cast gives null when the observation is not of the needed type, and the child
        /// writer then does nothing, so one call handles all four observation kinds.
        /// </summary>
        private void FillThirdPartyScanningObservationToSnapshot(ThirdPartyScanningObservationBase observation, DataSet snapshot)
        {
            FillBasic(observation, snapshot);
            FillHemaScanningCellCategories(observation as ThirdPartyScanningWbcObservation, snapshot);
            FillHemaScanningMophologies(observation as ThirdPartyScanningObservationWithMophology, snapshot);
        }

        private void FillBasic(ThirdPartyScanningObservationBase observation, DataSet snapshot)
        {
            // A null observation writes no row at all.
            if (null != observation)
            {
                ThirdPartyScanningTest test = observation.Owner;
                ThirdPartyScanningObservationType mophologyType = GetType(observation);
                Dictionary<string, DbParameter> rowParameters = new Dictionary<string, DbParameter>();
                rowParameters.Add("TestKey", DataAccess.CreateParameter("@TestKey", DbType.String, test.Identifier));
                rowParameters.Add("IsConfirmResult", DataAccess.CreateParameter("@IsConfirmResult", DbType.Boolean, observation.IsComfirmResult));
                rowParameters.Add("Identifier", DataAccess.CreateParameter("@Identifier", DbType.String, observation.Identifier));
                rowParameters.Add("Type", DataAccess.CreateParameter("@Type", DbType.Int32, (int)mophologyType));
                rowParameters.Add("Remark", DataAccess.CreateParameter("@Remark", DbType.String, observation.Remark));

                ThirdPartyScanningObservationWithFrames observationWithFrame = observation as ThirdPartyScanningObservationWithFrames;
                // Only observations that carry frames serialize their frame ids; the others store
                // an empty string. SetObjectValues deserializes this column only for the same kind
                // of observation.
                string frameIds = (null == observationWithFrame) ? string.Empty : ThirdPartyScanningFrameIdsSerializer.Instance.Serialze(observationWithFrame.FrameIdsInternal);
                rowParameters.Add("FrameIds", DataAccess.CreateParameter("@FrameIds", DbType.String, frameIds));

                ThirdPartyScanningRbcObservation rbc = observation as ThirdPartyScanningRbcObservation;
                ThirdPartyScanningRBCMophologyBasicInfo rbcBasicInfo = (null == rbc) ? null : rbc.BasicInfo;

                // Every observation row carries the RBC and PLT columns, whatever its type.
                // Non-RBC and non-PLT observations, or ones without BasicInfo, get neutral values:
                // 0, 0.0, an empty string or Normal.
                rowParameters.Add("RBCBasicInfo_Count", DataAccess.CreateParameter("@RBCBasicInfo_Count", DbType.Int32, (null == rbcBasicInfo) ? 0 : rbcBasicInfo.Count));

                ThirdPartyScanningPltObservation plt = observation as ThirdPartyScanningPltObservation;
                ThirdPartyScanningPLTMophologyBasicInfo pltBasicInfo = (null == plt) ? null : plt.BasicInfo;
                rowParameters.Add("PLTBasicInfo_Count", DataAccess.CreateParameter("@PLTBasicInfo_Count", DbType.Int32, (null == pltBasicInfo) ? 0 : pltBasicInfo.Count));
                rowParameters.Add("PLTBasicInfo_CountPerHPF_Common", DataAccess.CreateParameter("@PLTBasicInfo_CountPerHPF_Common", DbType.Double, (null == pltBasicInfo) ? 0.0 : pltBasicInfo.CountPerHPF));
                rowParameters.Add("PLTBasicInfo_PLTRBCRatio", DataAccess.CreateParameter("@PLTBasicInfo_PLTRBCRatio", DbType.String, (null == pltBasicInfo) ? string.Empty : SerializerHelper.ToString(pltBasicInfo.PltRbcRatio)));
                // Concentration is an object, so it may hold a number or text. A double is turned
                // into an invariant-culture string, so 1.5 is stored as "1.5" and not "1,5". Any
                // other value is passed on as it is.
                object concentration = (null == pltBasicInfo) ? string.Empty : pltBasicInfo.Concentration;
                if(concentration is double)
                {
                    concentration = ((double)concentration).ToString(CultureInfo.InvariantCulture);
                }
                rowParameters.Add("PLTBasicInfo_Concentration", DataAccess.CreateParameter("@PLTBasicInfo_Concentration", DbType.String, concentration));
                rowParameters.Add("PLTBasicInfo_ConcentrationUnit", DataAccess.CreateParameter("@PLTBasicInfo_ConcentrationUnit", DbType.String, (null == pltBasicInfo) ? string.Empty : pltBasicInfo.ConcentrationUnit));
                // PLTConcentrationLevelType.Normal is the default written when there is no PLT
                // info, and it is read back as the level of that observation.
                rowParameters.Add("PLTBasicInfo_ConcentrationLVL", DataAccess.CreateParameter("@PLTBasicInfo_ConcentrationLVL", DbType.Int32, (null == pltBasicInfo) ? PLTConcentrationLevelType.Normal : pltBasicInfo.ConcentrationLVL));

                InsertRow(this.thirdPartyScanningObservationTable, rowParameters, snapshot);
            }
        }

        /// <summary>
        /// Writes one row per cell category of a WBC observation. Each row is keyed by the
        /// observation's Identifier so the categories can be found again from the observation row.
        /// </summary>
        private void FillHemaScanningCellCategories(ThirdPartyScanningWbcObservation observation, DataSet snapshot)
        {
            if(null != observation)
            {
                string observationKey = observation.Identifier;
                List<ThirdPartyScanningCellCategory> categories = observation.CategoriesIntenral;
                ThirdPartyScanningFrameIdsSerializer serializer = ThirdPartyScanningFrameIdsSerializer.Instance;

                Dictionary<string, DbParameter> rowParameters = new Dictionary<string, DbParameter>();
                foreach(ThirdPartyScanningCellCategory category in categories)
                {
                    rowParameters.Clear();
                    rowParameters.Add("ObservationKey", DataAccess.CreateParameter("@ObservationKey", DbType.String, observationKey));
                    rowParameters.Add("Identifier", DataAccess.CreateParameter("@Identifier", DbType.String, category.Identifier));
                    rowParameters.Add("Type", DataAccess.CreateParameter("@Type", DbType.String, category.Type));

                    ThirdPartyScanningCellCategoryMeasurement measurement = category.Measurement;
                    // Count and Abs are objects. An int count and a double absolute value are
                    // turned into invariant-culture strings, and any other value, such as text, is
                    // stored unchanged in the string columns.
                    object cnt = measurement.Count;
                    if(cnt is int)
                    {
                        cnt = ((int)cnt).ToString(CultureInfo.InvariantCulture);
                    }

                    object abs = measurement.Abs;
                    if(abs is double)
                    {
                        double dblValue = (double)abs;
                        abs = dblValue.ToString(CultureInfo.InvariantCulture);
                    }

                    rowParameters.Add("Measurement_Count", DataAccess.CreateParameter("@Measurement_Count", DbType.String, cnt));
                    rowParameters.Add("Measurement_Abs", DataAccess.CreateParameter("@Measurement_Abs", DbType.String, abs));
                    rowParameters.Add("Measurement_AbsUnit", DataAccess.CreateParameter("@Measurement_AbsUnit", DbType.String, measurement.AbsUnit));
                    double? percentage = measurement.Percentage;
                    // A missing percentage is stored as an empty string rather than as 0, so "no
                    // value" stays distinct from zero.
                    string percentageStr = percentage.HasValue ? measurement.Percentage.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
                    rowParameters.Add("Measurement_Percentage", DataAccess.CreateParameter("@Measurement_Percentage", DbType.String, percentageStr));

                    // The frame ids of a category use the same serializer as the observation's
                    // FrameIds column, so both deserialize the same way.
                    rowParameters.Add("FrameIds", DataAccess.CreateParameter("@FrameIds", DbType.String, serializer.Serialze(category.FrameIdsInternal)));
                    rowParameters.Add("CountHighLimit", DataAccess.CreateParameter("@CountHighLimit", DbType.Int32, measurement.CountHighLimit));
                    rowParameters.Add("CountLowLimit", DataAccess.CreateParameter("@CountLowLimit", DbType.Int32, measurement.CountLowLimit));
                    rowParameters.Add("PercentageHighLimit", DataAccess.CreateParameter("@PercentageHighLimit", DbType.Double, measurement.PercentageHighLimit));
                    rowParameters.Add("PercentageLowLimit", DataAccess.CreateParameter("@PercentageLowLimit", DbType.Double, measurement.PercentageLowLimit));
                    rowParameters.Add("CellCategoryRemark", DataAccess.CreateParameter("@CellCategoryRemark", DbType.String, measurement.CellCategoryRemark));

                    InsertRow(this.thirdPartyScanningCellCategoryTable, rowParameters, snapshot);
                }
            }
        }

        /// <summary>
        /// Writes one row per morphology entry, keyed by the observation's Identifier. It runs for
        /// any observation that is a ThirdPartyScanningObservationWithMophology.
        /// </summary>
        private void FillHemaScanningMophologies(ThirdPartyScanningObservationWithMophology observation, DataSet snapshot)
        {
            if(null != observation)
            {
                string observationKey = observation.Identifier;
                List<ThirdPartyScanningMophology> mophologies = observation.Mophologies;
                Dictionary<string, DbParameter> rowParameters = new Dictionary<string, DbParameter>();
                foreach(ThirdPartyScanningMophology mophology in mophologies)
                {
                    rowParameters.Clear();
                    rowParameters.Add("ObservationKey", DataAccess.CreateParameter("@ObservationKey", DbType.String, observationKey));
                    rowParameters.Add("Type", DataAccess.CreateParameter("@Type", DbType.String, mophology.Type));
                    rowParameters.Add("Count", DataAccess.CreateParameter("@Count", DbType.String, mophology.Count.ToString(CultureInfo.InvariantCulture)));
                    // A null percentage becomes an empty string; a value such as 12.5 becomes
                    // "12.5" in invariant culture.
                    rowParameters.Add("Percentage", DataAccess.CreateParameter("@Percentage", DbType.String, (null == mophology.Percentage) ? string.Empty : mophology.Percentage.Value.ToString(CultureInfo.InvariantCulture)));
                    rowParameters.Add("Flag", DataAccess.CreateParameter("@Flag", DbType.String, mophology.Flag));
                    // AbsoluteValue follows the same rule as the category Abs: a double becomes an
                    // invariant string and any other object is stored as it is.
                    object abs = mophology.AbsoluteValue;
                    if(abs is double)
                    {
                        abs = ((double)abs).ToString(CultureInfo.InvariantCulture);
                    }
                    rowParameters.Add("AbsoluteValue", DataAccess.CreateParameter("@AbsoluteValue", DbType.String, abs));
                    rowParameters.Add("AbsoluteUnit", DataAccess.CreateParameter("@AbsoluteUnit", DbType.String, mophology.AbsoluteUnit));

                    InsertRow(this.thirdPartyScanningMophologyTable, rowParameters, snapshot);
                }
            }
        }

        #region 图像的存储与管理

        /// <summary>
        /// Copies frame images for each test of the sample that is a ThirdPartyScanningTest; other
        /// tests are skipped.
        /// </summary>
        private void SaveHemaScanningFrameImages(Sample sample)
        {
            List<ITest> tests = sample.Tests;
            ThirdPartyScanningTest test;
            foreach(ITest tt in tests)
            {
                test = tt as ThirdPartyScanningTest;
                if(null != test)
                {
                    SaveScanningFrameImages(sample, test);
                }
            }
        }

        /// <summary>
        /// Deletes the whole image folder of one test. The folder path is built from the same time
        /// and identifier as when saving, so the caller must pass the sample's CreateTime. The
        /// method returns true whatever TriggerDeleteDirectory does.
        /// </summary>
        private bool DeleteThirdPartyScanningFrameImages(DateTime time, string testIdentifier)
        {
            string dir = GetScanningTestImageDirectory(time, testIdentifier);

            TriggerDeleteDirectory(dir, true);

            return true;
        }

        private void SaveScanningFrameImages(Sample sample, ThirdPartyScanningTest test)
        {
            //计算存图像的目录
            DateTime time = sample.CreateTime;
            // The folder depends on the sample's creation date and the test's Identifier, so every
            // test's images land in their own folder under that day.
            string dir = GetScanningTestImageDirectory(time, test.Identifier);

            //准备目录
            PrepareDirectory(dir);

            // The directory is prepared once before the loop. A failure on one frame is logged
            // inside SaveHemaScanningFrameImage and does not stop the frames after it.
            List<ThirdPartyScanningFrame> frames = test.FramesInternal;
            foreach(ThirdPartyScanningFrame frame in frames)
            {
                SaveHemaScanningFrameImage(dir, test, frame);
            }
        }

        private void SaveHemaScanningFrameImage(string dir, ThirdPartyScanningTest test, ThirdPartyScanningFrame frame)
        {
            try
            {
                ThirdPartyScanningFrameImage image = frame.Image;
                string path = image.Path;
                string filename = Path.GetFileNameWithoutExtension(path);
                // A saved image is named after the frame's Identifier. If frame "F01" already
                // points at ".../F01.png", the image was copied before and is left alone, which
                // also avoids copying a file onto a path that already holds it.
                bool isAlreadySaved = frame.Identifier == filename;
                if(isAlreadySaved)
                {
                    return;
                }

                string format = GetFrameImageFormat(image);
                string targetPath = GetScanningFrameImagePath(dir, frame, format);
                // File.Copy is called without overwrite, so it throws if the target file already
                // exists; that case goes to the catch below.
                File.Copy(image.Path, targetPath);

                // The frame is pointed at the copy under DataPath only after the copy succeeded.
                // If it fails, the frame keeps its original image path.
                frame.Image = new ThirdPartyScanningFrameImage(DataPath, targetPath);
            }
            catch(Exception ex)
            {
                // Non-critical errors are only logged, so saving the sample goes on with the next
                // frame; critical ones are rethrown.
                ExceptionLogger.RecordInfo(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private string GetScanningFrameImagePath(string dir, ThirdPartyScanningFrame frame, string format)
        {
            try
            {
                // The file name is the frame Identifier plus the stored format, so "F01" with
                // ".png" gives dir\F01.png. An empty format gives a file with no extension.
                string filename = frame.Identifier + format;
                string path = Path.Combine(dir, filename);
                return path;
            }
            catch(Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return string.Empty;
            }
        }

        private string GetScanningTestImageDirectory(DateTime time, string testIdentifier)
        {
            try
            {
                // The day folder is zero-padded year-month-day, so month 3 and day 7 become "03"
                // and "07". This keeps one fixed folder per day no matter what the current culture
                // is.
                string rawDir = string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2}", time.Year, time.Month, time.Day);
                string dir = Path.Combine(DataPath, rawDir, testIdentifier);
                // A trailing separator is added so that PrepareDirectory, which takes the
                // Directory of a FileInfo, resolves to this test folder itself and not to its
                // parent.
                if(!dir.EndsWith(@"\") && !dir.EndsWith(@"/"))
                {
                    dir += @"\";
                }
                return dir;
            }
            catch(Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return string.Empty;
            }
        }

        private void PrepareDirectory(string dir)
        {
            try
            {
                // For a path ending in a separator, the FileInfo's Directory is that folder
                // itself. It is created only when it does not exist yet.
                DirectoryInfo directory = new FileInfo(dir).Directory;
                if(!directory.Exists)
                {
                    FileSystemOperator.CreateDir(directory.FullName, true);
                }
            }
            catch(Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);

                if(ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        #endregion


        /// <summary>
        /// Loads every observation row whose TestKey equals the test's Identifier. A null test or a
        /// null result table adds nothing.
        /// </summary>
        private void GetHemaScanningObservations(DBOptHandle handle, ThirdPartyScanningTest test)
        {
            if(null != test)
            {
                DBFieldInfo condition = new DBFieldInfo
                {
                    Table = this.thirdPartyScanningObservationTable,
                    DataType = DbType.String,
                    Column = "TestKey"
                };
                QuerySentence sentence = new QuerySentence("*", condition.Table);
                // The test identifier is bound through the parameter that AddCondition returns,
                // which is then handed to Find together with the sentence.
                DbParameter[] parameters = new[] { sentence.AddCondition(LogicOptType.And, DBCompareOpt.Equal, condition, test.Identifier) };

                DataTable table = DBOptService.Find(handle, sentence, parameters);
                if(null != table)
                {
                    foreach(DataRow row in table.Rows)
                    {
                        // Each row is turned into a typed observation that is already attached to
                        // the test. Its columns are then restored, and its categories and
                        // morphologies are loaded through the `as` casts, which are null for other
                        // kinds.
                        ThirdPartyScanningObservationBase observation = CreateHemaScanningObservation(test, row);
                        SetObjectValues(observation, row);
                        GetHemaScanningCellCatetories(handle, observation as ThirdPartyScanningWbcObservation);
                        GetHemaScanningMophologies(handle, observation as ThirdPartyScanningObservationWithMophology);
                    }

                }
            }
        }

        /// <summary>
        /// Builds the observation class that matches the Type column and stores it in the test's
        /// slot for that type. The `(ThirdPartyScanningObservationType)` cast unboxes, so the
        /// column must hold the Int32 that FillBasic wrote. If two rows share a type, the later one
        /// replaces the earlier in the slot.
        /// </summary>
        private ThirdPartyScanningObservationBase CreateHemaScanningObservation(ThirdPartyScanningTest test, DataRow row)
        {
            string observationId = (string)row["Identifier"];
            ThirdPartyScanningObservationType type = (ThirdPartyScanningObservationType)row["Type"];
            switch(type)
            {
                case ThirdPartyScanningObservationType.Wbc:
                    ThirdPartyScanningWbcObservation wbc = new ThirdPartyScanningWbcObservation(test, observationId);
                    test.ThirdPartyScanningWbcObservationInternal = wbc;
                    return wbc;
                case ThirdPartyScanningObservationType.Rbc:
                    ThirdPartyScanningRbcObservation rbc = new ThirdPartyScanningRbcObservation(test, observationId);
                    test.ThirdPartyScanningRbcObservationInternal = rbc;
                    return rbc;
                case ThirdPartyScanningObservationType.Plt:
                    ThirdPartyScanningPltObservation plt = new ThirdPartyScanningPltObservation(test, observationId);
                    test.ThirdPartyScanningPltObservationInternal = plt;
                    return plt;
                case ThirdPartyScanningObservationType.Other:
                    ThirdPartyScanningOtherObservation other = new ThirdPartyScanningOtherObservation(test, observationId);
                    test.ThirdPartyScanningOtherObservationInternal = other;
                    return other;
                // An unknown type gives null. SetObjectValues then skips the row and nothing is
                // attached to the test.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Restores the columns written by FillBasic. The direct casts expect each read column to
        /// hold a value of the same type as written; a DBNull would throw on the cast.
        /// </summary>
        private void SetObjectValues(ThirdPartyScanningObservationBase observation, DataRow row)
        {
            if(null != observation)
            {
                observation.Remark = (string)row["Remark"];
                observation.IsComfirmResult = (bool)row["IsConfirmResult"];

                string frameIds = (string)row["FrameIds"];
                ThirdPartyScanningObservationWithFrames observationWithFrame = observation as ThirdPartyScanningObservationWithFrames;
                if(null != observationWithFrame)
                {
                    observationWithFrame.FrameIdsInternal = ThirdPartyScanningFrameIdsSerializer.Instance.Deserialize(frameIds);
                }

                ThirdPartyScanningRbcObservation rbc = observation as ThirdPartyScanningRbcObservation;
                if(null != rbc)
                {
                    // Of the RBC basic info, only Count is stored, so it is the only field rebuilt
                    // here.
                    rbc.BasicInfo = new ThirdPartyScanningRBCMophologyBasicInfo
                    {
                        Count = (int)row["RBCBasicInfo_Count"]
                    };
                }

                ThirdPartyScanningPltObservation plt = observation as ThirdPartyScanningPltObservation;
                if(null != plt)
                {
                    // This reverses the write side. If the text parses as an invariant-culture
                    // number, for example "1.5", the concentration becomes the double 1.5.
                    // Otherwise it stays as the original string, including the empty string
                    // written when there was no PLT info.
                    object concentration = (string)row["PLTBasicInfo_Concentration"];
                    double dblConcentration = 0;
                    if(Double.TryParse((string)concentration, NumberStyles.Any, CultureInfo.InvariantCulture, out dblConcentration))
                    {
                        concentration = dblConcentration;
                    }

                    plt.BasicInfo = new ThirdPartyScanningPLTMophologyBasicInfo
                    {
                        Count = (int)row["PLTBasicInfo_Count"],
                        CountPerHPF = (double)row["PLTBasicInfo_CountPerHPF_Common"],
                        PltRbcRatio = SerializerHelper.ToNullableDouble((string)row["PLTBasicInfo_PLTRBCRatio"]),
                        Concentration = concentration,
                        ConcentrationUnit = (string)row["PLTBasicInfo_ConcentrationUnit"],
                        ConcentrationLVL = (PLTConcentrationLevelType)row["PLTBasicInfo_ConcentrationLVL"]
                    };
                }
            }
        }

        #endregion
    }
}
