namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections;

    /// <summary>
    /// Represents the service of factory.
    /// </summary>
    /// <typeparam name="TFactory">The type of factory.</typeparam>
    public class SimpleFactoryService<TFactory> where TFactory : class
    {
        /// <summary>
        /// Define the attribute factory type.
        /// </summary>
        protected const string AttributeFactoryType = "FactoryType";

        /// <summary>
        /// The value of config.
        /// </summary>
        private IDictionary configValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleFactoryService{TFactory}"/> class.
        /// </summary>
        /// <param name="option">The option of this service.</param>
        protected SimpleFactoryService(SimpleFactoryServiceOption option)
        {
            // A null option falls back to an empty section name instead of throwing.
            string sectionName = option == null ? string.Empty : option.SectionName;
            // The section is read once here, so later Create calls do not see configuration
            // changes.
            this.configValue = ConfigurationHelper.GetSectionDictionary(sectionName);
        }

        /// <summary>
        /// Creates the factory instance.
        /// </summary>
        /// <returns>A factory instance.</returns>
        public TFactory Create()
        {
            IDictionary configValue = this.configValue;
            // A missing FactoryType attribute yields an empty string.
            string factoryTypeStr = GetAttribute(configValue, AttributeFactoryType);
            Type factoryType = ReflectionHelper.GetType(factoryTypeStr);
            object obj = ReflectionHelper.CreateInstance(factoryType, new object[0]);
            // A type that is not a TFactory gives null here instead of an exception, and Config is
            // then skipped.
            TFactory instance = obj as TFactory; 
            if (instance == null)
            {
                // With the class constraint this is null.
                return default (TFactory);
            }

            // Config gets the same section dictionary, so derived services can read their own
            // attributes. The base does nothing.
            this.Config(instance, configValue);
            return instance;
        }

        /// <summary>
        /// Config step by step.
        /// </summary>
        /// <param name="factory">The factory to be config.</param>
        /// <param name="config">The config value.</param>
        protected virtual void Config(TFactory factory, IDictionary config)
        {
        }

        /// <summary>
        /// Gets the name of attribute.
        /// </summary>
        /// <param name="configValue">The config value.</param>
        /// <param name="attributeName">The name of attribute.</param>
        /// <returns>The value of this attribute.</returns>
        private static string GetAttribute(IDictionary configValue, string attributeName)
        {
            return ConfigurationHelper.GetText(configValue, attributeName, string.Empty);
        }
    }
}
