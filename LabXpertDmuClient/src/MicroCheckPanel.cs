namespace LabXpertDmuClient
{
    /// <summary>
    /// Rule node panel of the force-microscopy rules, laid out like the force-positive panel.
    /// </summary>
    public class MicroCheckPanel : PositiveCheckPanel
    {
    }
}
