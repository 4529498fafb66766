using System;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Sample view of a classification tab (today's samples, the HbA1c tab and the custom tabs):
    /// the collection and detail plates follow the tab's view type, as the base builds them.
    /// </summary>
    public class CustomSamples : SamplesViewBase
    {
        public CustomSamples(object data)
            : base(data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
        }

        /// <summary>
        /// Both search set types are offered, so a wildcard search can locate in this view.
        /// </summary>
        public override UserSearchSetType[] SupportSearchSetTypes
        {
            get
            {
                return new UserSearchSetType[] { default(UserSearchSetType), UserSearchSetType.Location };
            }
        }

        protected override DataManager CreateDataManager(object data)
        {
            // data must be a SampleTabSpecification, or the cast throws InvalidCastException.
            return new DataManager(this, (SampleTabSpecification)data);
        }
    }
}
