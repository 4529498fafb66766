/*
 * In-memory form of the template configuration: a list of categories, each with the template file
 * names listed under it, as filled by TemplateConfigService.
 */
using System.Collections.Generic;

namespace PrintPlatform.TemplateManager
{
    internal class TemplateConfig
    {
         public List<TemplateConfigItem> Items
        {
            get;
            set;
        }

        public TemplateConfig()
        {
            Items = new List<TemplateConfigItem>();
        }

    }

    internal class TemplateConfigItem
    {
        public string Category
        {
            get;
            private set;
        }

        public List<string> TemplateNames
        {
            get;
            set;
        }

        /// <summary>
        /// Category is fixed at construction; TemplateNames starts empty and is replaced by the
        /// reader.
        /// </summary>
        public TemplateConfigItem(string category)
        {
            Category = category;
            TemplateNames = new List<string>();
        }
    }
}
