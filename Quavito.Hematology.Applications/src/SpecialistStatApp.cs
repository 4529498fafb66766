using System;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Specialist statistics application.
    /// </summary>
    public class SpecialistStatApp
    {
        /// <summary>
        /// Created eagerly, so the repository lookup in the constructor runs at type
        /// initialization; an exception there surfaces as TypeInitializationException.
        /// </summary>
        private static SpecialistStatApp instance = new SpecialistStatApp();
        private ISpecialistRepository repository;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static SpecialistStatApp Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SpecialistStatApp();
                }
                return instance;
            }
        }

        private SpecialistStatApp()
        {
            // The repository is looked up by the domain interface type, and the cast throws if the
            // factory returns some other kind of object.
            repository = (ISpecialistRepository)RepositoryFactory.GetRepository(typeof(ISpecialist));
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns></returns>
        public bool Init()
        {
            // Init either returns true or throws; the finally block logs "finished" in both cases.
            try
            {
                RegisterEvents();
                return true;
            }
            finally
            {
                TraceLogger.RecordInfo("SpecialistStatApp.Init:finished.");
            }
        }

        /// <summary>
        /// Uninits this instance.
        /// </summary>
        /// <returns></returns>
        public bool Uninit()
        {
            try
            {
                UnregisterEvents();
                return true;
            }
            finally
            {
                TraceLogger.RecordInfo("SpecialistStatApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// Registers the events.
        /// </summary>
        private void RegisterEvents()
        {
            // Unsubscribing first means repeated Init calls leave a single handler.
            UnregisterEvents();
            // Fires only for specialists that SpecialistEventsListener has hooked.
            SpecialistEventsListener.Instance.RuleGraphAbsoluteStatChanged += OnSpecialistRuleGraphAbsoluteStatChanged;
        }

        private void UnregisterEvents()
        {
            SpecialistEventsListener.Instance.RuleGraphAbsoluteStatChanged -= OnSpecialistRuleGraphAbsoluteStatChanged;
        }

        /// <summary>
        /// Called when [specialist rule graph absolute stat changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSpecialistRuleGraphAbsoluteStatChanged(object sender, EventArgs e)
        {
            // The listener forwards the specialist as sender; a null sender is ignored.
            if (sender == null)
            {
                return;
            }
             repository.UpdateStat(sender as ISpecialist);
        }
    }
}
