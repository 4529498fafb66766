namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// The option of <see cref="SimpleFactoryService{TFactory}"/> class.
    /// </summary>
    public class SimpleFactoryServiceOption
    {
        /// <summary>
        /// The name of section.
        /// </summary>
        private string sectionName = string.Empty;
        
        /// <summary>
        /// Gets or sets the name of section.
        /// </summary>
        public string SectionName
        {
            // This defaults to empty. The setter accepts null unchanged.
            get { return this.sectionName; }
            set { this.sectionName = value; }
        }
    }
}
