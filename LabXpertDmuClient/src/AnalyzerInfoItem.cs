namespace LabXpertDmuClient
{
    /// <summary>
    /// An analyzer as listed in a drop-down: its identifier and the name shown.
    /// </summary>
    public class AnalyzerInfoItem
    {
        public AnalyzerInfoItem(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The drop-down shows the name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
