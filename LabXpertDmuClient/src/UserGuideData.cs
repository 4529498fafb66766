using Quavito.Hematology.ClientCommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Choices collected by the steps of the client setting wizard.
    /// </summary>
    public class UserGuideData
    {
        public ClientViewType ViewType { get; set; }

        public string Ipaddress { get; set; }
    }
}
