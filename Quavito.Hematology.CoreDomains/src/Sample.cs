/*
 * Builds the third-party scanning test of a sample from an analyzer result: the test is filled
 * with WBC category frames, shared RBC/PLT image frames and "other" image frames, all collected
 * into one frame list. It also lets callers change which WBC frames are selected, and keeps a
 * typed key/value store of application statuses. It counts LIS corrections of CRP against a fixed
 * limit and checks whether a parameter set allows CRP correction. Each instance method that reads
 * or writes this per-sample state locks on the sample itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 样本
    /// </summary>
    internal partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample, IEntityObjectRoot<string>, IRuleProcessAdapter, IRuleProcessDataAccessor, IAnalyzeSample, ITubeBasicAccess
    {
        /// <summary>
        /// LIS矫正CRP最大允许次数
        /// </summary>
        internal const int MaxLisCorrectCrpCount = 10;

        /// <summary>
        /// 最大复查间隔值
        /// </summary>
        private const int maxReexamTime = 50;

        /// <summary>
        /// 不支持重复检测结果情况下的最大复检次数
        /// </summary>
        private const int maxReexamTimeNotSupportRepeatResult = 1;

        /// <summary>
        /// Raised only by NotifyLisCorrectedCrp under the instance lock. ReachMaxLisCorrectCount
        /// compares it with MaxLisCorrectCrpCount, so with the limit of 10 the tenth notification
        /// makes the check return true.
        /// </summary>
        private int lisCorrectCrpCount;
        /// <summary>
        /// Created on first use by GetAppStatus or SetAppStatus, so it may be null before then.
        /// Values are stored as object and are returned only when their runtime type matches the
        /// requested type.
        /// </summary>
        private Dictionary<string, object> appStatuses; // 应用状态

        bool diluteRB;

        bool multiQuantityRB;

        SampleOperateState operateState;

        UserInfo editer;

        bool isDanger;

        bool measureError;

        bool isInvalid;

        bool isDirectTransmitQC;

        bool isMicroChecked = false;

        ResolvedState resolvedState = ResolvedState.None;

        SampleQueryState queryState;

        LisTest lisTest;

        AbnormalAlertType sampleAlertFlags;

        SamplePrintState printState = SamplePrintState.None;

        bool isTriggerReexamRule = false;

        /// <summary>
        /// 报告发布/保存事件
        /// </summary>
        public event EventHandler ReportSaved;

        /// <summary>
        /// 报告撤销事件
        /// </summary>
        public event EventHandler ReportCanceled;

        /// <summary>
        /// Fired when sample is deleted.
        /// </summary>
        public event EventHandler SampleDeleted;

        /// <summary>
        /// 创建HemaScanning进样本里面
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="test">检测</param>
        /// <param name="result">HemaScanning检测结果</param>
        /// <param name="testState">状态</param>
        internal static void FillHemaScanningTest(Sample sample, Test test, AnalyzerThirdPartyScanningResult result, ResultType testState)
        {
            // Only a ThirdPartyScanningTest is filled. Any other test type, or null, returns at
            // once and leaves the test untouched.
            var hst = test as ThirdPartyScanningTest;
            if (hst == null)
            {
                return;
            }
            
            hst.State = testState;
            hst.AnalyseInfo = result.AnalyseInfo;
            // Graph data is cleared rather than taken from the result.
            hst.GraphDataInternal = null;
            hst.SignOperator = result.SignOperator;
            hst.SignTime = result.SignTime;
            hst.ResultComment = result.ResultComment;
            hst.ScanningModeExtraNumber = result.ScanningModeExtraNumber;

            // One list gathers frames from all three builders in this order: WBC category frames,
            // RBC/PLT image frames, then other image frames. It becomes the test's whole frame
            // set.
            var frames = new List<ThirdPartyScanningFrame>();

            CreateThirdPartyScanningWbcObservation(hst, result, frames);
            CreateHemaScanningRbcPltObservations(hst, result, frames);
            CreateHemaScanningOtherObservation(hst, result, frames);

            // The frame list is assigned and the transmit state set to OK only after every
            // observation builder has run.
            hst.FramesInternal = frames;
            hst.TransmitState = TransmitState.OK;
        }

        /// <summary>
        /// Marks exactly the given frames as selected among this sample's WBC category frames and
        /// deselects all the others. It returns false and changes nothing when there is no scanning
        /// test or no WBC observation. It also returns false unchanged when any given frame is not
        /// one of the WBC frames.
        /// </summary>
        public bool ResetWbcObservationFramesSelection(IList<IThirdPartyScanningFrame> frames)
        {
            if (frames == null)
            {
                throw new ArgumentNullException("frames");
            }

            // Stays false on every early return, so the finally block logs each failure path. Only
            // the success path sets it to true.
            var result = false;

            // 用于给日志写入状态
            ThirdPartyScanningTest thirdParyScanningTest = null;
            ThirdPartyScanningWbcObservation wbcObservation = null;
            bool isInvalid = false;
            try
            {
                // Uses the same instance lock as the app status methods and the CRP counter.
                lock (this)
                {
                    thirdParyScanningTest = tests.FirstOrDefault(t => t.Type == TestType.ThirdPartyScanning) as ThirdPartyScanningTest;
                    wbcObservation = thirdParyScanningTest == null ? null : thirdParyScanningTest.ThirdPartyScanningWbcObservationInternal;
                    if (wbcObservation == null)
                    {
                        return false;
                    }

                    // Flattens every category's frames into one candidate list. For example,
                    // categories holding 3 and 2 frames give 5 candidates.
                    var wbcframes = wbcObservation.CategoriesIntenral.SelectMany(c => c.Frames).Cast<ThirdPartyScanningFrame>().ToList(); // 只选择本样本白细胞检测id
                    // The subset check runs before any selection changes, so a rejected request
                    // leaves every selection as it was. An empty input passes the check and
                    // deselects every WBC frame.
                    isInvalid = frames.Any(f => !wbcframes.Contains(f));
                    if (isInvalid) // 必须是WbcFrames的子集
                    {
                        return false;
                    }

                    wbcframes.ForEach(f => f.ChangeSelection(frames.Contains(f)));
                    result = true;
                    return result;
                }
            }
            finally
            {
                // Runs after the return inside the lock. It logs only on failure, with whatever
                // was found before the failure: a null test, a null observation, or isInvalid set
                // to true.
                Logger.TraceLogger.RecordInfoIf(!result, "Sample.ResetWbcObservationFramesSelection:fail, test is {0}, wbc is {1}, isInvalid is {2}.", thirdParyScanningTest, wbcObservation, isInvalid);
            }
        }

        /// <summary>
        /// 创建白细胞检测
        /// </summary>
        /// <param name="test">HemaScanning检测</param>
        /// <param name="result">HemaScanning检测结果</param>
        /// <param name="frames">视野</param>
        internal static void CreateThirdPartyScanningWbcObservation(ThirdPartyScanningTest test, AnalyzerThirdPartyScanningResult result, List<ThirdPartyScanningFrame> frames)
        {
            // When the result has no WBC part, any WBC observation already on the test is replaced
            // with null.
            var wbcResult = result.ThirdPartyScanningWbcResult;
            if (wbcResult == null)
            {
                test.ThirdPartyScanningWbcObservationInternal = null;
                return;
            }

            var observation = new ThirdPartyScanningWbcObservation(test, GuidCreator.NewGuid().ToString());
            observation.Remark = result.ThirdPartyScanningWbcResult.Remark;
            observation.IsComfirmResult = result.ThirdPartyScanningWbcResult.IsConfirmResult;
            // Each category creates its own frames, appends them to the shared list and records
            // their identifiers on the category.
            wbcResult.Categories.ForEach(c => CreateHemaScanningCellCategory(test, observation, c, frames));
            test.ThirdPartyScanningWbcObservationInternal = observation;
        }

        /// <summary>
        /// 创建红细胞血小板的检测
        /// </summary>
        /// <param name="test">HemaScanning检验</param>
        /// <param name="result">HemaScanning检验结果</param>
        /// <param name="frames">视野</param>
        internal static void CreateHemaScanningRbcPltObservations(ThirdPartyScanningTest test, AnalyzerThirdPartyScanningResult result, List<ThirdPartyScanningFrame> frames)
        {
            // Image frames are created whether or not RBC or PLT results exist, so they reach the
            // test's frame list even when both observations end up null.
            var rPlts = result.ThirdPartyScanningRbcpltResultImages
                .Select(i => CreateHemaScanningFrame(test, i)).ToList();
            frames.AddRange(rPlts);
            // The RBC and PLT observations are both given this one identifier list object.
            var plts = rPlts.Select(f => f.Identifier).ToList();

            var rbcResult = result.ThirdPartyScanningRbcResult;
            if (rbcResult != null)
            {
                var rbco = new ThirdPartyScanningRbcObservation(test, GuidCreator.NewGuid().ToString());
                rbco.FrameIdsInternal = plts;
                rbco.Remark = result.ThirdPartyScanningRbcResult.Remark;
                rbco.IsComfirmResult = result.ThirdPartyScanningRbcResult.IsConfirmResult;
                rbco.BasicInfo = rbcResult.BasicInfo;
                rbco.Mophologies = rbcResult.Mophologies;
                test.ThirdPartyScanningRbcObservationInternal = rbco;
            }
            else
            {
                test.ThirdPartyScanningRbcObservationInternal = null;
            }

            var pltResult = result.ThirdPartyScanningPltResult;
            if (pltResult != null)
            {
                var pltObservation = new ThirdPartyScanningPltObservation(test, GuidCreator.NewGuid().ToString());
                pltObservation.FrameIdsInternal = plts;
                pltObservation.BasicInfo = pltResult.BasicInfo;
                pltObservation.Mophologies = pltResult.Mophologies;
                pltObservation.Remark = result.ThirdPartyScanningPltResult.Remark;
                pltObservation.IsComfirmResult = result.ThirdPartyScanningPltResult.IsConfirmResult;
                test.ThirdPartyScanningPltObservationInternal = pltObservation;
            }
            else
            {
                test.ThirdPartyScanningPltObservationInternal = null;
            }
        }

        /// <summary>
        /// 创建其他的检测
        /// </summary>
        /// <param name="test">HemaScanning检验</param>
        /// <param name="result">HemaScanning检验结果</param>
        /// <param name="frames">视野</param>
        internal static void CreateHemaScanningOtherObservation(ThirdPartyScanningTest test, AnalyzerThirdPartyScanningResult result, List<ThirdPartyScanningFrame> frames)
        {
            var otherResult = result.ThirdPartyScanningOtherResult;
            if (otherResult != null)
            {
                // Other-result images become frames only when an other result is present.
                // Otherwise those images are not turned into frames.
                var temp = result.ThirdPartyScanningOtherResultImages.Select(i => CreateHemaScanningFrame(test, i)).ToList();
                frames.AddRange(temp);

                var oo = new ThirdPartyScanningOtherObservation(test, GuidCreator.NewGuid().ToString());
                oo.FrameIdsInternal = temp.Select(f => f.Identifier).ToList();
                test.ThirdPartyScanningOtherObservationInternal = oo;
            }
            else
            {
                test.ThirdPartyScanningOtherObservationInternal = null;
            }
        }

        /// <summary>
        /// 创建白细胞类别检测
        /// </summary>
        /// <param name="test">HemaScanning检验</param>
        /// <param name="observation">白细胞检测</param>
        /// <param name="rawCategory">原始细胞类别数据</param>
        /// <param name="frames">视野</param>
        private static void CreateHemaScanningCellCategory(ThirdPartyScanningTest test, ThirdPartyScanningWbcObservation observation,
            AnalyzerThirdPartyScanningCellCategory rawCategory, List<ThirdPartyScanningFrame> frames)
        {
            // Category frames are HemaScanningCellCategoryFrame instances, while RBC/PLT and other
            // images use plain ThirdPartyScanningFrame. Both go into the same shared list.
            var c = new ThirdPartyScanningCellCategory(observation, GuidCreator.NewGuid().ToString());
            c.Type = rawCategory.Type;
            c.Measurement = rawCategory.Measurement;
            var rawImages = rawCategory.Images;
            var images = new List<string>();
            // Frame identifiers are recorded in image order. A category with no images is still
            // added, with an empty identifier list.
            foreach (var image in rawImages)
            {
                var r = CreateHemaScanningCellCategoryFrame(test, image);
                frames.Add(r);
                images.Add(r.Identifier);
            }

            c.FrameIdsInternal = images;
            observation.CategoriesIntenral.Add(c);
        }

        /// <summary>
        /// 创建HemaScanning检测
        /// </summary>
        /// <param name="owner">所有者</param>
        /// <param name="image">图像数据</param>
        /// <returns>细胞分类帧</returns>
        private static HemaScanningCellCategoryFrame CreateHemaScanningCellCategoryFrame(ThirdPartyScanningTest owner, ThirdPartyScanningFrameImage image)
        {
            // A new GUID on every call, so two frames built from the same image still get
            // different identifiers.
            var id = GuidCreator.NewGuid().ToString();
            var result = new HemaScanningCellCategoryFrame(owner, id);
            result.Image = image;

            return result;
        }

        /// <summary>
        /// 创建HemaScanning检测
        /// </summary>
        /// <param name="owner">所有者</param>
        /// <param name="image">图像数据</param>
        /// <returns>三方扫描涂片帧</returns>
        private static ThirdPartyScanningFrame CreateHemaScanningFrame(ThirdPartyScanningTest owner, ThirdPartyScanningFrameImage image)
        {
            // Same identifier rule as the category frames: each frame gets a fresh GUID.
            var id = GuidCreator.NewGuid().ToString();
            var result = new ThirdPartyScanningFrame(owner, id);
            result.Image = image;

            return result;
        }

        #region Handling state

        #region 缺陷业务
        /// <summary>
        /// 查案应用程序状态
        /// </summary>
        /// <param name="key">键值</param>
        /// <returns>结果</returns>
        public TObject GetAppStatus<TObject>(string key, TObject defaultValue)
        {
            // A null or empty key returns the default without locking or touching the store.
            if (String.IsNullOrEmpty(key))
            {
                return defaultValue;
            }

            lock (this)
            {
                // Creates the store on first access; later calls reuse it.
                appStatuses = appStatuses != null ? appStatuses : new Dictionary<string, object>();
                var value = appStatuses.ContainsKey(key) ? appStatuses[key] : null;
                // A missing key, a stored null or a type mismatch all yield the default. For
                // example, a boxed int read as long or as string returns defaultValue.
                if (value is TObject)
                {
                    return (TObject)value;
                }
                return defaultValue;
            }
        }

        /// <summary>
        /// 设置应用程序状态
        /// </summary>
        /// <param name="key">键值</param>
        /// <param name="newValue">状态值</param>
        /// <returns>之前的状态值</returns>
        public TObject SetAppStatus<TObject>(string key, TObject newValue, TObject defaultValue)
        {
            if (String.IsNullOrEmpty(key))
            {
                return defaultValue;
            }
            lock (this)
            {
                appStatuses = appStatuses != null ? appStatuses : new Dictionary<string, object>();
                var oldValue = appStatuses.ContainsKey(key) ? appStatuses[key] : null;
                // The previous value is returned only when it matches TObject; otherwise,
                // including on the first set of a key, defaultValue is returned. The new value is
                // stored in every case, even when it is null.
                var result = (oldValue is TObject) ? (TObject)oldValue : defaultValue;
                appStatuses[key] = newValue;
                return result;
            }
        }
        #endregion

        #region 特殊应用状态相关

        /// <summary>
        /// 通知样本，报告已经被矫正过CRP
        /// </summary>
        public void NotifyLisCorrectedCrp()
        {
            // The counter has no upper bound. It keeps rising past the limit, and
            // ReachMaxLisCorrectCount stays true from then on.
            lock (this)
            {
                lisCorrectCrpCount++;
            }
        }

        /// <summary>
        /// 判断CRP是否已经达到最大矫正次数
        /// </summary>
        /// <returns>CRP是否已经达到最大矫正次数</returns>
        public bool ReachMaxLisCorrectCount()
        {
            lock (this)
            {
                // The check is inclusive: a count of 10 or more counts as having reached the
                // limit.
                return lisCorrectCrpCount >= MaxLisCorrectCrpCount;
            }
        }

        /// <summary>
        /// 判断参数是否允许矫正CRP
        /// </summary>
        /// <param name="parameters">参数</param>
        /// <returns>是否允许矫正CRP</returns>
        internal static bool CanCorrectCrp(Parameters parameters)
        {
            // True only when every name in CorrectingCrpParameters matches a parameter that has a
            // numeric result. With duplicate names, the first match is the one checked. If the
            // name list is empty, All yields true for any non-null parameter set.
            if (parameters == null)
            {
                return false;
            }

            var parameterNames = ParaNameWords.CorrectingCrpParameters;
            var paramters = parameterNames.Select(n => parameters.FirstOrDefault(p => p.Name == n));
            return paramters.All(p => p != null && p.IsNumberResult);
        }

        /// <summary>
        /// 检查数据是否已经失效
        /// </summary>
        /// <param name="parameters">参数</param>
        /// <returns>是否有效</returns>
        private static bool IsValidLisResult(Parameters parameters)
        {
            // Validity is decided by exactly the same rule as CRP correction eligibility.
            return CanCorrectCrp(parameters);
        }
        #endregion

        #endregion Handling state
    }
}
