/*
 * Starts licence authorization automatically through a single shared instance. Init subscribes to
 * AnalyzerEventsListener's AutoAuthorize event and AnalyzerActivateService's AnalyzersRenewed
 * event and runs CheckAndAuthorize once; Uninit removes both handlers. The renewed-analyzers path
 * authorizes only if at least one analyzer has IsAutoAuthorized set, while the AutoAuthorize event
 * authorizes without that check. Each method logs in a finally block, so its log line appears even
 * when an exception escapes to the caller.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    public class AutoAuthorizeApp
    {
        private AutoAuthorizeApp()
        {
        }

        public static AutoAuthorizeApp Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Pair each Init with an Uninit: calling Init twice adds each handler twice, so each event
        /// would then run its handler twice.
        /// </summary>
        public void Init()
        {
            try
            {
                //boradcast,listener
                AnalyzerEventsListener.Instance.AutoAuthorize += OnAutoAuthorize;
                //analyzer
                CoreDomains.AnalyzerActivateService.Instance.AnalyzersRenewed += OnAnalyzerActivateServiceAnalyzersRenewed;

                CheckAndAuthorize();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAuthorizeApp.Init:finished.");
            }
        }

        public void Uninit()
        {
            try
            {
                AnalyzerEventsListener.Instance.AutoAuthorize -= OnAutoAuthorize;
                CoreDomains.AnalyzerActivateService.Instance.AnalyzersRenewed -= OnAnalyzerActivateServiceAnalyzersRenewed;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAuthorizeApp.Uninit:finished.");
            }
        }

        private void OnAnalyzerActivateServiceAnalyzersRenewed(object sender, EventArgs e)
        {
            try
            {
                CheckAndAuthorize();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAuthorizeApp.OnAnalyzerActivateServiceAnalyzersRenewed:finished.");
            }
        }

        private void OnAutoAuthorize(object sender, EventArgs e)
        {
            try
            {
                AutoAuthorize();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAuthorizeApp.OnAutoAuthorize:finished.");
            }
        }

        private void CheckAndAuthorize()
        {
            try
            {
                List<CoreDomains.IAnalyzer> analyzers = CoreDomains.AnalyzerActivateService.Instance.Analyzers;
                // Stops at the first auto-authorized analyzer, so AutoAuthorize runs at most once
                // per check; with no such analyzer, or an empty list, nothing is authorized.
                foreach (CoreDomains.IAnalyzer analyzer in analyzers)
                {
                    //findout at little one
                    if (analyzer.IsAutoAuthorized)
                    {
                        AutoAuthorize();
                        break;
                    }
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAuthorizeApp.CheckAndAuthorize:finished.");
            }
        }
        
        private void AutoAuthorize()
        {
            // IsValid is read once, before the try, so the logged value is the state before
            // Authorize: a logged false means Authorize was called.
            bool isValid = Licence.Instance.IsValid;

            try
            {
                if(!isValid)
                    Licence.Instance.Authorize();                
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AutoAuthorizeApp.AutoAuthorize:finished , isValid is {0}.", isValid);
            }
        }

        static AutoAuthorizeApp instance = new AutoAuthorizeApp();
    }
}
