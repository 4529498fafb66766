/*
 * Finds which category a template file belongs to by reading TemplateConfig.xml from the
 * PrintTemplate folder under the application base directory. The single shared instance reads the
 * file anew on every GetCategory call, and no result is cached. Errors are logged and, unless
 * critical, turn into an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using PrintPlatform.Common;
using Quavito.Hematology.Utility;

namespace PrintPlatform.TemplateManager
{
    public class TemplateConfigService
    {
        /// <summary>
        /// Built once, when the singleton is created, from the base directory of the current
        /// AppDomain.
        /// </summary>
        private string templateCfgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "PrintTemplate",
            "TemplateConfig.xml");

        private TemplateConfigService()
        {
        }

        public static TemplateConfigService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Matching ignores case under the current culture, e.g. "report_a4.xml" matches a docName
        /// of "Report_A4.xml". The first category in file order whose list holds the name wins, and
        /// an empty string means either no match or a failed read.
        /// </summary>
        public string GetCategory(string tempFileName)
        {
            try
            {
                // Get the category corresponding template name from the configuration file.
                TemplateConfig templateConfig = ReadTemplateConfig();
                if (templateConfig == null || templateConfig.Items.Count <= 0)
                    return string.Empty;

                List<TemplateConfigItem> items = templateConfig.Items;
                foreach (var config in items)
                {
                    if (null != config.TemplateNames)
                    {
                        if (config.TemplateNames.FirstOrDefault(p =>
                            string.Equals(p, tempFileName, StringComparison.CurrentCultureIgnoreCase)) != null)
                        {
                            return config.Category;
                        }
                    }
                }

                return string.Empty;
            }
            catch (Exception tcEx)
            {
                ExceptionLog.WriteToLogFile(tcEx);
                // Exceptions that ExceptionHelper judges critical are rethrown after logging; all
                // others are swallowed.
                if (ExceptionHelper.IsCritialException(tcEx))
                    throw;
                return string.Empty;
            }
        }

        /// <summary>
        /// Expected layout: a root element, one child element per category carrying a name
        /// attribute, and under each category elements whose docName attribute is a template file
        /// name. Categories without child nodes are left out, and empty docName values are skipped.
        /// </summary>
        private TemplateConfig ReadTemplateConfig()
        {
            TemplateConfig templateConfig = new TemplateConfig();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(templateCfgPath);

                XmlElement docEle = xmlDoc.DocumentElement;
                if (!docEle.HasChildNodes)
                    return templateConfig;

                // OfType drops text and comment nodes, so only elements are read at both levels.
                foreach (XmlElement baseTabNo in docEle.ChildNodes.OfType<XmlElement>())
                {
                    string category = baseTabNo.GetAttribute("name");
                    if (baseTabNo.HasChildNodes)
                    {
                        TemplateConfigItem item = new TemplateConfigItem(category);
                        List<string> templateNames = new List<string>();
                        foreach (XmlElement templateConfigNo in baseTabNo.ChildNodes.OfType<XmlElement>())
                        {
                            string fileName = templateConfigNo.GetAttribute("docName");
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                templateNames.Add(fileName);
                            }
                        }
                        item.TemplateNames = templateNames;
                        templateConfig.Items.Add(item);
                    }
                }

                return templateConfig;
            }
            catch (Exception tcEx)
            {
                ExceptionLog.WriteToLogFile(tcEx);
                if (ExceptionHelper.IsCritialException(tcEx))
                    throw;
                // On a non-critical failure, the items collected before the error are returned, so
                // the result can be partial.
                return templateConfig;
            }
        }

        /// <summary>
        /// Created during type initialization and shared by all callers through Instance.
        /// </summary>
        private static TemplateConfigService instance = new TemplateConfigService();

    }
}
