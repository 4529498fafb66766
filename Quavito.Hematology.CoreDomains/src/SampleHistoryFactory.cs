/*
 * Provides one lazily created shared factory, reached through Instance, that builds a new sample
 * history for each sample key passed to Create.
 */
namespace Quavito.Hematology.CoreDomains
{
    public class SampleHistoryFactory : ISampleHistoryFactory
    {
        private static ISampleHistoryFactory instance;

        /// <summary>
        /// The private constructor leaves Instance as the only way to get a factory from outside.
        /// </summary>
        private SampleHistoryFactory() { }
        public static ISampleHistoryFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SampleHistoryFactory();
                }
                return instance;
            }
        }

        public ISampleHistory Create(string samplekey)
        {
            return new SampleHistory(samplekey);
        }
    }
}
