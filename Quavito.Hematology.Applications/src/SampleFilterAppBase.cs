/*
 * Keeps a lazily refreshed list of analyzer serial numbers to filter by for the logged-in user.
 * Configuration updates carrying a DisplayConfig, and analyzer renewals, only mark the cache
 * stale. The next FilterSerialNos read recomputes the list. Handlers attached in the constructor
 * are detached again in Dispose.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    internal class SampleFilterAppBase : ServiceProviderBase
    {
        /// <summary>
        /// Null when no user was logged in at the last refresh.
        /// </summary>
        private List<string> filterSerialNos;

        private readonly object syncObj = new object();

        /// <summary>
        /// Starts true so the first read computes the list.
        /// </summary>
        private bool needUpdateFilter = true;
        
        public SampleFilterAppBase(ClientServiceProviderContextBase srcContext) : base(srcContext)
        {
            ConfigProvider.ConfigUpdated += OnConfigUpdated;
            AnalyzerActivateService.Instance.AnalyzersRenewed += OnAnalyzersRenewed;
        }

        protected List<string> FilterSerialNos
        {
            // The lock is released while the list is computed, so two concurrent stale reads may
            // each compute it and the last one to store wins. Callers receive the cached list
            // instance itself, not a copy.
            get
            {
                lock (syncObj)
                {
                    if (!needUpdateFilter)
                    {
                        return filterSerialNos;
                    }
                }

                var currentUser = GetsCurrentLoginUser();
                List<string> retList = currentUser == null ? null : ApplicationsHelper.GetFilterIvdSerialNos(currentUser.Identifier);

                lock (syncObj)
                {
                    filterSerialNos = retList;
                    needUpdateFilter = false;
                }
                
                return retList;
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            ConfigProvider.ConfigUpdated -= OnConfigUpdated;
            AnalyzerActivateService.Instance.AnalyzersRenewed -= OnAnalyzersRenewed;
            base.Dispose(isDisposing);
        }

        private void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            // Updates carrying other config types leave the cache as it is.
            var updatedConfig = e.ConfigData as DisplayConfig;
            if (updatedConfig != null)
            {
                lock (syncObj)
                {
                    needUpdateFilter = true;
                }
            }
        }

        private void OnAnalyzersRenewed(object sender, EventArgs e)
        {
            lock (syncObj)
            {
                needUpdateFilter = true;
            }
        }
    }
}
