/*
 * Supplies a shared factory service for ICellaVisionDmProxyProfiler objects, reading its settings
 * from the configuration section named by ConfigSectionName. After the base configuration step,
 * each profiler it configures also receives the same config dictionary through its own Config
 * method.
 */
using System.Collections;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionDmProxyProfilerFactory : SimpleFactoryService<ICellaVisionDmProxyProfiler>
	{
		#region Constants

		public const string ConfigSectionName = "CellaVisionDmProxyProfiler";

		#endregion

		#region Properties

		public static CellaVisionDmProxyProfilerFactory Instance
		{
			get { return instance; }
		}

		#endregion

		#region Construction

		public CellaVisionDmProxyProfilerFactory()
			: base(new SimpleFactoryServiceOption
			       {
				       SectionName = ConfigSectionName
			       })
		{
		}

		#endregion

		#region Methods

		protected override void Config(ICellaVisionDmProxyProfiler factory, IDictionary config)
		{
			base.Config(factory, config);
			// Runs after base.Config, so the profiler sees the dictionary only once the base step
			// has finished.
			ICellaVisionDmProxyProfiler theFactory = factory;
			theFactory.Config(config);
		}

		#endregion

		#region Fields

		private static CellaVisionDmProxyProfilerFactory instance = new CellaVisionDmProxyProfilerFactory();

		#endregion
	} // class CellaVisionDmProxyProfilerFactory
} // namespace Quavito.Hematology.LisServicePlatform
