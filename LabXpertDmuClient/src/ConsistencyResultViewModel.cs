/*
 * Keeps a cached copy of the current consistency model from the consistency management service and
 * polls the service once a second to tell views what changed. Init loads the model and starts a
 * Windows Forms timer, whose ticks arrive through the message loop of the thread that called Init.
 * UnInit detaches the tick handler and stops the timer. Each tick reads a poll result and,
 * depending on its state flags, clears the sample cache, reloads the model, or raises events for
 * dirty or newly added samples. The model reference is swapped and read under a lock on this
 * object, so a reader sees either the old or the new model as a whole.
 */
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.Logger;
    // The poll result's State is the CommonTypes enum, not the service proxy's one of the same name.
    using ConsistencyFreshState = Quavito.Hematology.CommonTypes.ConsistencyFreshState;
    /// <summary>
    /// Polls the consistency result data and notifies the views of changes
    /// </summary>
    public class ConsistencyResultViewModel
    {
        /// <summary>
        /// Created on first access to Instance. The private constructor leaves no other way to
        /// create it.
        /// </summary>
        private static ConsistencyResultViewModel instance;
        public static ConsistencyResultViewModel Instance
        {
            get
            {
                if (instance == null)
                    instance = new ConsistencyResultViewModel();

                return instance;
            }
        }

        private ConsistencyResultViewModel()
        {
        }

        /// <summary>
        /// The timer created here is replaced by a new one in Init. An UnInit before Init stops
        /// this unused timer.
        /// </summary>
        private Timer pollTimer = new Timer();

        private ConsistencyModel data;
        /// <summary>
        /// Returns the reference last stored by RefreshConsistencyData. It is null before Init or
        /// if the service returned null.
        /// </summary>
        public ConsistencyModel Data
        {
            get
            {
                lock (this)
                {
                    return data;
                }
            }
        }

        private void RefreshConsistencyData()
        {
            // The service call runs outside the lock so readers are not blocked while it runs;
            // only the reference swap is locked.
            ConsistencyModel data = ClientServiceOP.Instance.ConsistencyManagementService.RefreshCurrentConsistencyModel();
            lock (this)
            {
                this.data = data;
            }
        }

        public ConsistencySampleModel GetSampleModel(string identifier)
        {
            lock (this)
            {
                // Null before the first load, or when the service returned no model.
                if (data == null)
                    return null;

                ConsistencySampleCollectionModel sampleCollection = data.SampleCollectionModel;
                if (sampleCollection == null || sampleCollection.SampleModel == null)
                    return null;

                // Returns the first sample whose SampleIdentifier matches, or null when there is
                // none.
                return sampleCollection.SampleModel.FirstOrDefault(p => p.SampleIdentifier == identifier);
            }
        }

        public ConsistencyGroupLoaction GetCurGroupLoation()
        {
            lock (this)
            {
                if (data == null)
                    return null;

                ConsistencyFilterCondition condition = data.FilterCondition;

                // A filter condition without group info yields null instead of a location.
                if (condition.GroupInfo == null)
                    return null;

                return condition.GroupInfo.GroupLocation;
            }
        }

        #region ConsistencyModel operations

        public void Init()
        {
            // Loaded before the timer starts, so the first tick's handlers find a model in Data.
            this.RefreshConsistencyData();

            pollTimer = new Timer();
            // 1 * 1000 gives 1000 ms, which means one poll per second.
            pollTimer.Interval = 1 * 1000;
            pollTimer.Tick += new EventHandler(OnPollTimerTick);
            pollTimer.Start();
        }

        public void UnInit()
        {
            // Removal works with a new delegate because delegates to the same method and target
            // compare equal.
            pollTimer.Tick -= new EventHandler(OnPollTimerTick);
            // The timer object is kept, and a later Init creates a new one.
            pollTimer.Stop();
        }

        /// <summary>
        /// 过滤条件发生改变时，触发此事件。
        /// </summary>
        public void SyncConsistencyModel()
        {
            // The model is reloaded before ConsistencyModelSyncFinished is raised, so handlers
            // read the new Data.
            this.RefreshConsistencyData();

            {
                DelegateHelper.RaiseEvent(this.ConsistencyModelSyncFinished, this);
            }
        }

        /// <summary>
        /// 轮询集合状态，根据状态标志清除缓存或触发相应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPollTimerTick(object sender, EventArgs e)
        {
            // The order matters. A collection change or group change returns early, which skips
            // the dirty and new-sample checks for that tick. ForceFresh and True can
            // both raise events in one tick.
            ConsistencyPollResult pollResult = ClientServiceOP.Instance.ConsistencyManagementService.PollConsistencyCollectionData();

            /// 如果Analyer中的样本集合发生变化就清除缓存
            if (pollResult.State.HasFlag(ConsistencyFreshState.ForceFreshAll))
            {
                // The cache is cleared before handlers run, so they cannot reuse sample entries
                // from the old collection.
                ConsistencySampleCache.Instance.Clear();
                this.RaiseSampleCollectionChanged();
                return;
            }

            /// 其次如果选择发生变化，则重新取结果
            if (pollResult.State.HasFlag(ConsistencyFreshState.NeedFresh))
            {
                // Reloads the model and notifies handlers, but leaves the sample cache intact.
                this.RaiseSampleCollectionChanged();
                return;
            }

            /// 如果有样本被修改过，则重新取修改过样本的结果进行刷新 
            if (pollResult.State.HasFlag(ConsistencyFreshState.ForceFresh))
            {
                // Dirty ids are fetched only when ForceFresh is set. A null or empty array raises
                // nothing.
                string[] dirtyIds = ClientServiceOP.Instance.ConsistencyManagementService.ObtainConsistencyDirtySamples();

                if (dirtyIds != null && dirtyIds.Length > 0)
                {
                    this.RaiseSampleCollectionDirty(dirtyIds.ToList());
                }
            }

            /// 如果有添加样本
            if (pollResult.State.HasFlag(ConsistencyFreshState.True))
            {

                // RaiseSampleCollectionAdded reloads the model before handlers receive the new
                // ids.
                this.RaiseSampleCollectionAdded(pollResult.AddSamples.ToArray());
            }
        }
        #endregion

        #region SampleCollectionChanged event

        public event EventHandler SampleCollectionChanged;

        private void RaiseSampleCollectionChanged()
        {
            // Refreshed before notifying, so handlers see the updated model through Data and the
            // lookup methods.
            this.RefreshConsistencyData();

            EventHandler handler = this.SampleCollectionChanged;
            if (handler != null)
                DelegateHelper.RaiseEvent(handler, this);
        }
        #endregion

        #region ConsistencyModelSyncFinished temp

        public event EventHandler ConsistencyModelSyncFinished;

        #endregion


        #region SampleCollectionDirty event

        public event EventHandler<SampleCollectionDirtyEventArgs> SampleCollectionDirty;

        private void RaiseSampleCollectionDirty(List<string> dirtyIds)
        {
            EventHandler<SampleCollectionDirtyEventArgs> handler = this.SampleCollectionDirty;

            if (handler != null)
            {
                SampleCollectionDirtyEventArgs e = new SampleCollectionDirtyEventArgs(dirtyIds);
                // Called directly, without reloading the model, so handlers get only the dirty
                // ids.
                handler(this, e);
            }
        }

        #endregion

        #region SampleCollectionAdded event

        public event EventHandler<ConsistencySampleAddEventArgs> SampleCollectionAdded;

        private void RaiseSampleCollectionAdded(string[] addSamples)
        {
            // Reloads so that handlers can look up the added samples with GetSampleModel.
            this.RefreshConsistencyData();

            DelegateHelper.RaiseEvent(this.SampleCollectionAdded, this, new ConsistencySampleAddEventArgs(addSamples));
        }

        #endregion
    }

    #region ConsistencySampleAddEventArgs
    /// <summary>
    /// Carries the ids of newly added samples. SampleIds returns the same array that was passed to
    /// the constructor.
    /// </summary>
    public class ConsistencySampleAddEventArgs : EventArgs
    {
        private string[] addSamples;
        public ConsistencySampleAddEventArgs(string[] addSamples)
        {
            this.addSamples = addSamples;
        }

        public string[] SampleIds { get { return this.addSamples; } }
    }
    #endregion
}
