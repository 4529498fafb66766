/*
 * Keeps the instrument-types configuration in step with the analyzers held by
 * AnalyzerActivateService. Init first merges the service's instrument types into the config, then
 * subscribes to each analyzer's InstrumentTypeChanged event and to the service's renewing and
 * renewed events. When the analyzer list is replaced, handlers are detached from the old analyzers
 * and attached to the new ones, and the config is merged again. When an analyzer's type changes,
 * the analyzer is saved through its repository and the config is merged again. Uninit removes the
 * same subscriptions, so it is meant to follow Init.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Quavito.Hematology.Logger;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    public class ServerEnvironmentApp
    {
        /// <summary>
        /// Created on first access through Instance and kept for the life of the process.
        /// </summary>
        static ServerEnvironmentApp instance = null;

        private ServerEnvironmentApp()
        {

        }

        public static ServerEnvironmentApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerEnvironmentApp();
                }

                return instance;
            }  
        }

        object synObj = new object();

        public void Init()
        {                        
            try
            {
                UpdateInstrumentTypesConfig();

                var analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a =>
                {
                    RegisterAnalyzerEvents(a);
                });
                // Handlers are wrapped in new delegates each time; Uninit can still remove them
                // because delegates over the same method and target compare equal.
                AnalyzerActivateService.Instance.AnalyzersRenewing += new EventHandler<RenewingAnalyzersEventArgs>(OnAnalyzersRenewing);
                AnalyzerActivateService.Instance.AnalyzersRenewed += new EventHandler(OnAnalyzersRenewed);
            }
            finally
            {
                Quavito.Hematology.Logger.TraceLogger.RecordInfo("ServerEnvironmentApp.Init:finished.");
            }            
        }

        public void Uninit()
        {            
            try
            {
                var analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a =>
                {
                    UnregisterAnalyzerEvents(a);
                });
                AnalyzerActivateService.Instance.AnalyzersRenewing -= new EventHandler<RenewingAnalyzersEventArgs>(OnAnalyzersRenewing);
                AnalyzerActivateService.Instance.AnalyzersRenewed -= new EventHandler(OnAnalyzersRenewed);
            }
            finally
            {
                Quavito.Hematology.Logger.TraceLogger.RecordInfo("ServerEnvironmentApp.Uninit:finished.");
            } 
        }

        private void UnregisterAnalyzerEvents(IAnalyzer analyzer)
        {
            analyzer.InstrumentTypeChanged -= new EventHandler<InstrumentTypeChangedEventArgs>(OnAnalyzerInstrumentTypeChanged);
        }

        private void RegisterAnalyzerEvents(IAnalyzer analyzer)
        {
            // Removing first leaves at most one subscription per analyzer, even if an analyzer is
            // registered again after a renewal; removing a handler that was never added does
            // nothing.
            UnregisterAnalyzerEvents(analyzer);
            analyzer.InstrumentTypeChanged += new EventHandler<InstrumentTypeChangedEventArgs>(OnAnalyzerInstrumentTypeChanged);
        }

        private void OnAnalyzersRenewed(object sender, EventArgs e)
        {
            try
            {
                var analyzers = AnalyzerActivateService.Instance.Analyzers;
                analyzers.ForEach(a =>
                {
                    RegisterAnalyzerEvents(a);
                });
                UpdateInstrumentTypesConfig();
            }
            finally
            {
                Quavito.Hematology.Logger.TraceLogger.RecordInfo("ServerEnvironmentApp.OnAnalyzersRenewed:finished.");
            } 
        }

        private void OnAnalyzersRenewing(object sender, RenewingAnalyzersEventArgs e)
        {
            try
            {
                // The old list is used because these analyzers are about to be replaced, and
                // handlers must be detached from them before Analyzers changes.
                var analyzers = e.OldAnalyzers;
                analyzers.ForEach(a =>
                {
                    UnregisterAnalyzerEvents(a);
                });
            }
            finally
            {
                Quavito.Hematology.Logger.TraceLogger.RecordInfo("ServerEnvironmentApp.OnAnalyzersRenewing:finished.");
            }
        }

        /// <summary>
        /// sender is the analyzer whose type changed. updateDBResult stays false when no repository
        /// is found or Update fails, and the config is merged anyway; if Update throws, the merge
        /// is skipped but the log still runs.
        /// </summary>
        private void OnAnalyzerInstrumentTypeChanged(object sender, InstrumentTypeChangedEventArgs e)
        {
            bool updateDBResult = false;
            IAnalyzerRepository analyzerRepository = null;

            try
            {
                analyzerRepository = (IAnalyzerRepository)RepositoryFactory.GetRepository(typeof(IAnalyzer));

                updateDBResult = ((analyzerRepository != null) && analyzerRepository.Update(sender as IAnalyzer));

                UpdateInstrumentTypesConfig();
            }
            finally
            {
                Quavito.Hematology.Logger.TraceLogger.RecordInfo("ServerEnvironmentApp.OnAnalyzerInstrumentTypeChanged e is{0}, updateDBResult is{1}.", e, updateDBResult);
            }
        }

        /// <summary>
        /// Adds to the config file the types known to the service but missing from it; it never
        /// removes types. Example: service {A,B,C}, config {A} gives adds {B,C}, the config becomes
        /// {A,B,C} and is written with UpdateConfig(false). If nothing is missing, nothing is
        /// written.
        /// </summary>
        private void UpdateInstrumentTypesConfig()
        {
            IEnumerable<InstrumentType> adds = null;
            bool ret = false;
            try
            {
                var oldInstrumentTypes = AnalyzerActivateService.Instance.InstrumentTypes;
                var instrumentTypesConfig = new InstrumentTypesConfig();
                // Except is lazy, so adds is computed again each time it is counted or joined; it
                // also drops duplicates.
                adds = oldInstrumentTypes.Except(instrumentTypesConfig.InstrumentTypes);

                if ((adds.Count() > 0))
                {
                    instrumentTypesConfig.InstrumentTypes = instrumentTypesConfig.InstrumentTypes.Union(adds).ToList();
                    ret = instrumentTypesConfig.UpdateConfig(false);
                }
            }
            finally
            {               
                // Logs only when at least one type was added.
                Quavito.Hematology.Logger.TraceLogger.RecordInfoIf(adds != null && (adds.Count() > 0), "ServerEnvironmentApp.UpdateInstrumentTypesConfig:finished, adds is ({0}), isSuccess is {1}.", 
                    string.Join(",", adds), 
                    ret);
            }
        }        
    }

}
