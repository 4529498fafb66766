/*
 * Keeps a sample count for each main tab specification and raises SampleCountChanged only when at
 * least one count differs from the value stored before. Counts come from SampleManagerService,
 * polled by a WinForms Timer once TimerStart is called. Before each poll the tab list is read
 * again, and if it differs, the dictionary is replaced with every count reset to -1.
 */
using Quavito.Hematology.ClientCommonTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SampleCountViewModel : ISampleCountViewModel
    {
        private Dictionary<SampleTabSpecification, int> dicTypeMapCount;
        private Timer queryTimer = new Timer();

        public SampleCountViewModel()
        {
            var tabSpecifications = SampleTabConfigManager.Instance.SampleTabViewModel.MainTabSpecifications;

            // -1 marks a count that has not been queried yet, so the first real query normally
            // differs and raises the event.
            this.dicTypeMapCount = tabSpecifications.ToDictionary(c => c, c => -1);

            // Poll interval of 3000 ms; the Tick handler runs on the UI thread.
            this.queryTimer.Interval = 3000;
            this.queryTimer.Tick += OnQueryTimerTick;
        }

        public IList<SampleTabType> SuggestedClassifications
        {
            get
            {
                return this.dicTypeMapCount.Keys.Select(p => p.CusSampleTabType).ToArray();
            }
        }

        public event EventHandler SampleCountChanged;

        public void TimerStart()
        {
            this.queryTimer.Start();
            // Refreshes at once instead of waiting for the first interval to pass.
            this.OnQueryTimerTick(this.queryTimer,EventArgs.Empty);
        }

        public void TimerStop()
        {
            queryTimer.Stop();
        }

        /// <summary>
        /// Returns -1 for a tab that has not been queried yet and 0 for a type not among the
        /// current tabs.
        /// </summary>
        public int GetCount(SampleTabType sampleTabType)
        {
            var tabSpecification = dicTypeMapCount.Keys.FirstOrDefault(p => p.CusSampleTabType == sampleTabType);

            if (null != tabSpecification)
            {
                return this.dicTypeMapCount[tabSpecification];
            }

            return 0;
        }

        public void RefreshCountData()
        {
            this.RefreshClassifications();

            bool hasChange = false;
            List<SampleTabSpecification> list = new List<SampleTabSpecification>();
            // The keys are copied first because values are assigned inside the loop, and changing
            // a dictionary while enumerating its Keys can invalidate the enumerator.
            list.AddRange(this.dicTypeMapCount.Keys);
            foreach (var key in list)
            {
                int newValue  = ClientServiceOP.Instance.SampleManagerService.GetSamplesCount(key.CusSampleTabType);
                int oldValue = this.dicTypeMapCount[key];

                if (oldValue != newValue)
                {
                    this.dicTypeMapCount[key] = newValue;
                    hasChange = true;
                }
            }

            if (hasChange)
            {
                this.OnSampleCountChanged();
            }
        }

        protected virtual void OnSampleCountChanged()
        {
            // Copied to a local so a handler removed between the check and the call cannot cause a
            // null invocation.
            var temp = this.SampleCountChanged;
            if (temp != null)
            {
                temp(this, EventArgs.Empty);
            }
        }

        private void OnQueryTimerTick(object sender, EventArgs e)
        {
            this.RefreshCountData();
        }

        private void RefreshClassifications()
        {
            var dicTemp = this.dicTypeMapCount.Keys.ToList();
            var newTemp = SampleTabConfigManager.Instance.SampleTabViewModel.MainTabSpecifications;

            // SequenceEqual depends on order, so a reordered tab list alone also resets all
            // counts.
            if (!dicTemp.SequenceEqual(newTemp))
            {
                var newDicTypeMapCount = newTemp.ToDictionary(c => c, c => -1);
                this.dicTypeMapCount = newDicTypeMapCount;
            }
        }
    }
}
