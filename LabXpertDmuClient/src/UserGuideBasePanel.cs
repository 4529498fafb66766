using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// One step of the client setting wizard. A step writes its choices into the shared guide
    /// data and checks its input before the wizard moves on.
    /// </summary>
    public class UserGuideBasePanel : MRUserControl
    {
        protected UserGuideData guideData;

        public virtual void SetGuideData(UserGuideData data)
        {
            guideData = data;
        }

        public virtual bool ValidateInput()
        {
            return true;
        }
    }
}
