/*
 * Keeps a SampleModelDto in step with one sample. The constructor builds the DTO for a blood
 * routine report. It then subscribes to the sample's reader, editor and remaining-test events and
 * to the shared analyzer listener's tube dispatch event. Each handler writes the changed values
 * into SampleOperateModel and marks it dirty. Dispose removes every one of these subscriptions and
 * must be called, because otherwise the singleton listener's event keeps this object alive and
 * still receiving tube events. Handlers log failures and rethrow only critical exceptions.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本处理类.
    /// <remarks>
    /// 样本状态判断结果为设备加测、杆上结果类型待定、次标本、结果丢失或者重新开始时,
    /// 创建此类对象响应样本属性变更事件; 在样本属性变更和结果枚举变更时更新Dto.
    /// <para>更新Dto的时候考虑完备性和效率使用SampleModelDto构造方法完全创建Dto.</para>
    /// </remarks>
    /// </summary>
    public class SampleModel : IDisposable
    {
        #region Fields

        private readonly ISample sample;
        /// <summary>
        /// Active analyzers captured at construction. They are passed to AnalyzeService to decide
        /// whether any mode is in an error run state.
        /// </summary>
        private List<IAnalyzer> curActiveAnalyzers;

        #endregion

        #region Constructors

        public SampleModel(ISample sample, List<ISample> historySamples, List<IAnalyzer> activeAnalyzers)
        {
            this.sample = sample;
            this.curActiveAnalyzers = activeAnalyzers;
            // The DTO is built before the events are wired, so a handler that fires right after
            // subscription already finds SampleModelDto set.
            this.SampleModelDto = new SampleModelDto(sample, historySamples, ReportType.BloodRoutine, null, activeAnalyzers);
            sample.SampleReaderUpdated += this.OnSampleReaderUpdated;
            sample.SampleEditerUpdated += this.OnSampleEditerUpdated;
            sample.RemainTestItemsChanged += this.OnSampleRemainTestItemsChanged;

            // Subscribes to a process-wide singleton, which holds a reference to this instance
            // until Dispose removes the handler.
            AnalyzerEventsListener.Instance.TubeDispatched += OnTubeDispatched;
        }

        #endregion

        #region Properties

        /// <summary>
        /// 样本Dto类.
        /// </summary>
        public SampleModelDto SampleModelDto { get; set; }

        #endregion

        #region IDisposable methods

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Unsubscribes whether isDisposing is true or false. Removing a handler that is no longer
        /// attached has no effect, so a second call does no harm.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (this.sample != null)
            {
                this.sample.SampleReaderUpdated -= this.OnSampleReaderUpdated;
                this.sample.SampleEditerUpdated -= this.OnSampleEditerUpdated;
                this.sample.RemainTestItemsChanged -= this.OnSampleRemainTestItemsChanged;
            }

            AnalyzerEventsListener.Instance.TubeDispatched -= OnTubeDispatched;
        }

        /// <summary>
        /// Validation手工审核人变更时.
        /// </summary>
        private void OnSampleEditerUpdated(object sender, EventArgs e)
        {
            try
            {
                // Values come from the sender rather than the stored sample. A sender that is not
                // an ISample leaves the DTO unchanged.
                var s = sender as ISample;
                if (s != null)
                {
                    this.SampleModelDto.SampleOperateModel.Editer = s.Editer;
                    this.SampleModelDto.SampleOperateModel.IsDirty = true;
                }
            }
            catch (Exception ex)
            {
                // Non-critical exceptions are logged and swallowed so that one bad update does not
                // escape to the code that raised the event; critical ones are rethrown after
                // logging.
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Validation样本操作员变更时.
        /// </summary>
        private void OnSampleReaderUpdated(object sender, EventArgs e)
        {
            try
            {
                var s = sender as ISample;
                if (s != null)
                {
                    this.SampleModelDto.SampleOperateModel.Readers = s.Readers;
                    this.SampleModelDto.SampleOperateModel.IsDirty = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void OnSampleRemainTestItemsChanged(object sender, EventArgs e)
        {
            try
            {
                ISample s = sender as ISample;
                if (s != null)
                {
                    // An invalid sample gets an empty remaining list. Policy, dilute and
                    // multi-quantity are still copied from RemainTestItemsInfo either way.
                    TestItems testItems = s.RemainTestItemsInfo;
                    this.SampleModelDto.SampleOperateModel.IsDirty = true;
                    this.SampleModelDto.SampleOperateModel.RemainTestItems =
                        s.IsInvalid ? new List<string>() : testItems.RemainTestItems;
                    this.SampleModelDto.SampleOperateModel.DevicePolicyRB = testItems.DevicePolicy;
                    this.SampleModelDto.SampleOperateModel.DiluteRB = testItems.Dilute;
                    this.SampleModelDto.SampleOperateModel.MultiQuantity = testItems.MultiQuantity;
                    // The error run state is computed from the stored sample, not from the sender,
                    // together with the analyzers captured at construction.
                    this.SampleModelDto.SampleOperateModel.HasErrorRunState = AnalyzeService.Instance.HasNoRunningMode(
                        sample, curActiveAnalyzers);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        private void OnTubeDispatched(object sender, AnalyzerTubeEventArgs e)
        {
            try
            {
                // NOTE: 此处不能加断言, 因为样本类不具备唯一性,
                // 因此无法保证此处捕获事件时内部样本就是关联样本
                ISample currentSample = null;
                // These locals are declared outside the inner try so that the finally block can
                // log whatever values were reached before a return or an exception.
                SampleModelDto currentDto = null;
                SampleInfo si = null;
                WorkDay workDay = null;
                var isRelateToSample = false;
                var oldErrorRunState = false;
                var newErrorRunState = false;
                var errorStateChanged = false;
                var hasError = false;
                try
                {
                    currentSample = this.sample;
                    currentDto = this.SampleModelDto;
                    if (currentSample == null || currentDto == null)
                    {
                        // Flags the missing sample or DTO for logging. The return still runs the
                        // finally block, which writes the trace.
                        hasError = true;
                        return;
                    }

                    si = currentDto.SampleInfo;
                    // The work day derived from the creation time, together with the sample ID and
                    // item type, decides whether the dispatched tube belongs to this sample. A
                    // tube for another sample ends the handler with nothing changed.
                    workDay = WorkDayHelper.ComputeWorkDay(si.CreateTime);
                    ITube tube = e.Tube;
                    isRelateToSample = tube.IsSampleRelatedToTube(workDay, si.SampleID, si.ItemType);
                    if (!isRelateToSample)
                    {
                        return;
                    }

                    // 只有检测进度发生变化才更新
                    oldErrorRunState = this.SampleModelDto.SampleOperateModel.HasErrorRunState;
                    newErrorRunState = AnalyzeService.Instance.HasNoRunningMode(currentSample, curActiveAnalyzers);
                    // Only a flip of the error run state triggers a refresh. For example, stored
                    // false and computed true rewrites the remaining items, policy, dilute and
                    // quantity fields and stores true. Equal values leave the DTO and its dirty
                    // flag untouched.
                    errorStateChanged = oldErrorRunState != newErrorRunState;
                    if (errorStateChanged)
                    {
                        var testItems = sample.RemainTestItemsInfo;
                        this.SampleModelDto.SampleOperateModel.IsDirty = true;
                        this.SampleModelDto.SampleOperateModel.RemainTestItems =
                            currentSample.IsInvalid ? new List<string>() : testItems.RemainTestItems;
                        this.SampleModelDto.SampleOperateModel.DevicePolicyRB = testItems.DevicePolicy;
                        this.SampleModelDto.SampleOperateModel.DiluteRB = testItems.Dilute;
                        this.SampleModelDto.SampleOperateModel.MultiQuantity = testItems.MultiQuantity;
                        this.SampleModelDto.SampleOperateModel.HasErrorRunState = newErrorRunState;
                    }
                }
                finally
                {
                    // Traces only when a null was met or the state changed, so ordinary dispatches
                    // produce no log entry.
                    TraceLogger.RecordInfoIf(hasError || errorStateChanged,
                                             "SampleModel.OnTubeDispatched:unexpected, sender is {0}, e is {1}, currentSample is {2}, currentDto is {3}, si is {4}, workDay is {5}, isRelateToSample is {6}, oldErrorRunState is {7}, newErrorRunState is {8}, errorStateChanged is {9}, hasError is {10}.",
                                             sender, e, currentSample, currentDto, si, workDay,
                                             isRelateToSample,
                                             oldErrorRunState, newErrorRunState, errorStateChanged,
                                             hasError);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        #endregion
    }
}
