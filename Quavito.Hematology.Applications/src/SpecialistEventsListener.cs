/*
 * Gathers two events from every active specialist into one place. Initialize subscribes to each
 * specialist that ActiveSpecialistService lists, and Uninitialize detaches from each. When a
 * specialist raises either event, the matching event here is raised with that specialist as
 * sender, so listeners such as SpecialistStatApp subscribe once here instead of to each
 * specialist.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Special events listener.
    /// </summary>
    class SpecialistEventsListener
    {
        private static SpecialistEventsListener instance = new SpecialistEventsListener();

        /// <summary>
        /// Occurs when [rule graph absolute stat changed].
        /// </summary>
        public event EventHandler RuleGraphAbsoluteStatChanged;

        /// <summary>
        /// Occurs when [rule route graph upgraded].
        /// </summary>
        public event EventHandler RuleRouteGraphUpgraded;

        private SpecialistEventsListener()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static SpecialistEventsListener Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Initializes this instance, register user action events
        /// including specialist events.
        /// </summary>
        public void Initialize()
        {
            // Starts as an empty list so the log in the finally block has something to join if
            // AllSpecialists throws; each specialist appears through its ToString, joined by "+".
            List<ISpecialist> specialists = new List<ISpecialist>();
            try
            {
                specialists = ActiveSpecialistService.Instance.AllSpecialists;
                specialists.ForEach(s => RegisterSpecialistEvents(s));
            }
            finally
            {
                TraceLogger.RecordInfo("SpecialistEventsListener.Initialize:finished, specialists is {0}.", string.Join("+", specialists));
            }
        }


        /// <summary>
        /// Uninitializes this instance.
        /// </summary>
        public void Uninitialize()
        {
            List<ISpecialist> specialists = new List<ISpecialist>();
            try
            {
                specialists = ActiveSpecialistService.Instance.AllSpecialists;
                specialists.ForEach(s => UnregisterSpecialistEvents(s));
            }
            finally
            {
                TraceLogger.RecordInfo("SpecialistEventsListener.Uninitialize:finished, specialists is {0}.", string.Join("+", specialists));
            }
        }

        /// <summary>
        /// Registers the specialist events.
        /// </summary>
        /// <param name="specialist">The specialist.</param>
        void RegisterSpecialistEvents(ISpecialist specialist)
        {
            // Detaching first means calling Initialize again leaves one subscription per handler
            // instead of adding a second.
            UnregisterSpecialistEvents(specialist);

            specialist.RuleGraphAbsoluteStatChanged += OnRuleGraphAbsoluteStatChanged;
            specialist.RuleRouteGraphUpgraded += OnRuleRouteGraphUpgraded;
        }

        void UnregisterSpecialistEvents(ISpecialist specialist)
        {
            specialist.RuleGraphAbsoluteStatChanged -= OnRuleGraphAbsoluteStatChanged;
            specialist.RuleRouteGraphUpgraded -= OnRuleRouteGraphUpgraded;
        }

        void OnRuleGraphAbsoluteStatChanged(object sender, EventArgs e)
        {
            // Only the original sender is passed on; the incoming event data is not forwarded.
            DelegateHelper.RaiseEvent(RuleGraphAbsoluteStatChanged, sender);
        }

        void OnRuleRouteGraphUpgraded(object sender, EventArgs e)
        {
            DelegateHelper.RaiseEvent(RuleRouteGraphUpgraded, sender);
        }
    }
}
