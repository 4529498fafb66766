/*
 * Builds and saves per-analyzer print settings from three configuration sources: report parameter
 * lists, blood cell print templates and parameter flag specifications. GetPrintDetails reads these
 * sources. When the parameter or template config has no nodes, it first fills it with defaults for
 * BC60R_VET and BC75R_VET. It then picks the node whose InstrumentType string equals the requested
 * type and bundles the result into a PrintDetails. UpdatePrintDetails writes a PrintDetails back
 * into the matching nodes and saves all three configs. Both public methods rethrow critical
 * exceptions and log any other, falling back to an empty PrintDetails or false.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Quavito.Hematology.Applications
{
	/// <summary>
	/// The constructor only passes the client context on to ServiceProviderBase.
	/// </summary>
	internal class PrintApp : ServiceProviderBase, IPrintApp
	{
		public PrintApp(ClientServiceProviderContextBase srcContext)
			: base(srcContext)
		{
		}
		/// <summary>
		/// Appends one node per listed analyzer, each with a Blood and a Body report parameter list
		/// from InstrumentService, then saves and returns whether the save succeeded. Nothing
		/// checks for existing nodes, so it is only called when the list is empty.
		/// </summary>
		private bool InitPrintParamConfig(PrintParamConfig paramConfig)
		{
			// InitBloodCellPrintTemplateConfig seeds the same two analyzers in the same order.
			InstrumentType[] bc = new InstrumentType[]
			{
				InstrumentType.BC60R_VET,
				InstrumentType.BC75R_VET
			};
			// Cell series for blood reports only; body fluid reports query a different series list
			// below.
			CellSeriesType[] cst = new CellSeriesType[]
			{
				CellSeriesType.RBC,
				CellSeriesType.RET,
				CellSeriesType.WBC,
				CellSeriesType.PLT,
				CellSeriesType.NRBC
			};
			for (int i = 0; i < bc.Length; i++)
			{
				PrintParamNode paramNode = new PrintParamNode
				{
					InstrumentType = bc[i].ToString()
				};
				PrintReportSetInfo bloodReportSetInfo = new PrintReportSetInfo();
				List<InstrumentType> instrumentTypes = new List<InstrumentType>();
				instrumentTypes.Add(bc[i]);
				// Requests report-use parameters for this single analyzer, the five blood cell
				// series and blood items.
				List<string> @params = InstrumentService.Instance.GetParams((from paramUseType in new ParamUseType[]
				{
					ParamUseType.RePort
				}
				select paramUseType).ToList<ParamUseType>(), instrumentTypes, (from cellSeries in cst
				select cellSeries).ToList<CellSeriesType>(), ItemType.Blood);
				bloodReportSetInfo.ReportParams = (from param in @params
				select param).ToList<string>();
				paramNode.ReportSetInfo[PrintReportType.Blood] = bloodReportSetInfo;
				PrintReportSetInfo bodyFluidReportSetInfo = new PrintReportSetInfo();
				// new CellSeriesType[1] is a one-element array holding the enum's default value,
				// so body fluid parameters are queried for that one series.
				@params = InstrumentService.Instance.GetParams((from paramUseType in new ParamUseType[]
				{
					ParamUseType.RePort
				}
				select paramUseType).ToList<ParamUseType>(), instrumentTypes, (from cellSeries in new CellSeriesType[1]
				select cellSeries).ToList<CellSeriesType>(), ItemType.BodyFluid);
				bodyFluidReportSetInfo.ReportParams = (from param in @params
				select param).ToList<string>();
				paramNode.ReportSetInfo[PrintReportType.Body] = bodyFluidReportSetInfo;
				paramConfig.PrintParamNodes.Add(paramNode);
			}
			return paramConfig.UpdateConfig(false);
		}
		/// <summary>
		/// Seeds one template node per analyzer with fixed blood and body fluid layouts, then
		/// saves. analyzerDisplayKey must stay index-aligned with bc, because entry i labels
		/// analyzer i.
		/// </summary>
		private bool InitBloodCellPrintTemplateConfig(BloodCellPrintTemplateConfig templateConfig)
		{
			InstrumentType[] bc = new InstrumentType[]
			{
				InstrumentType.BC60R_VET,
				InstrumentType.BC75R_VET
			};
			string[] analyzerDisplayKey = new string[]
			{
				"IDS_SET_BC60R_VET",
				"IDS_SET_BC75R_VET"
			};
			for (int i = 0; i < bc.Length; i++)
			{
				BloodCellPrintTemplateNode templateNode = new BloodCellPrintTemplateNode
				{
					InstrumentType = bc[i].ToString()
				};
				PrintTemplateParam bloodTemplateParam = new PrintTemplateParam();
				bloodTemplateParam.AnalyzerDisplay = "Quavito " + ResManager.GetStrOrId(analyzerDisplayKey[i]);
				bloodTemplateParam.HasImage = true;
				bloodTemplateParam.HasReportExplain = true;
				bloodTemplateParam.HasHistoryResult = true;
				// Blood reports get two pages and a report explanation; the body fluid template
				// below gets one page and no explanation.
				bloodTemplateParam.TotalPages = 2;
				bloodTemplateParam.PrintTitle = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BLOOD");
				templateNode.PrintTemplateParamInfo[PrintReportType.Blood] = bloodTemplateParam;
				PrintTemplateParam bodyFluidTemplateParam = new PrintTemplateParam();
				bodyFluidTemplateParam.AnalyzerDisplay = "Quavito " + ResManager.GetStrOrId(analyzerDisplayKey[i]);
				bodyFluidTemplateParam.HasImage = true;
				bodyFluidTemplateParam.HasReportExplain = false;
				bodyFluidTemplateParam.HasHistoryResult = true;
				bodyFluidTemplateParam.TotalPages = 1;
				bodyFluidTemplateParam.PrintTitle = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BODYFLUID");
				templateNode.PrintTemplateParamInfo[PrintReportType.Body] = bodyFluidTemplateParam;
				templateConfig.PrintTemplateNodes.Add(templateNode);
			}
			return templateConfig.UpdateConfig(false);
		}
		public PrintDetails GetPrintDetails(InstrumentType instrumentType)
		{
			PrintDetails result;
			try
			{
				// This param config is constructed directly rather than read through
				// ConfigProvider like the template and custom param configs.
				PrintParamConfig printParamConfig = new PrintParamConfig();
				BloodCellPrintTemplateConfig bloodCellPrintTemplateConfig = ConfigProvider.ReadConfig<BloodCellPrintTemplateConfig>();
				UserCustomParamConfig userCustomParamConfig = ConfigProvider.ReadConfig<UserCustomParamConfig>();
				PrintParamFlagsConfig printParamFlagsConfig = ConfigProvider.New<PrintParamFlagsConfig>();
				// If New returns null, a default flag specification is used, so PrintDetails
				// always receives one.
				PrintParamFlagsSpecification printParamFlagsSpec = (printParamFlagsConfig == null) ? PrintParamFlagsSpecification.CreateDefaultSpecification() : printParamFlagsConfig.Details;
				// An empty node list triggers default seeding. Logging in finally records the
				// result even when the init throws, before the exception reaches the outer catch.
				if (printParamConfig.PrintParamNodes.Count == 0)
				{
					bool paramConfigInited = false;
					try
					{
						paramConfigInited = this.InitPrintParamConfig(printParamConfig);
					}
					finally
					{
						GenericLogger<TraceLogger>.RecordInfo("Init default PrintParamConfig, res: {0}.", new object[]
						{
							paramConfigInited
						});
					}
				}
				if (bloodCellPrintTemplateConfig.PrintTemplateNodes.Count == 0)
				{
					bool templateConfigInited = false;
					try
					{
						templateConfigInited = this.InitBloodCellPrintTemplateConfig(bloodCellPrintTemplateConfig);
					}
					finally
					{
						GenericLogger<TraceLogger>.RecordInfo("Init default PrintTemplateConfig, res: {0}.", new object[]
						{
							templateConfigInited
						});
					}
				}
				// The first node whose InstrumentType equals the enum's name wins. For example,
				// after seeding, a request for BC60R_VET returns the first node's dictionary. If
				// nothing matches, this stays null and is passed to PrintDetails as null.
				Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo = null;
				using (List<PrintParamNode>.Enumerator paramNodeEnumerator = printParamConfig.PrintParamNodes.GetEnumerator())
				{
					while (paramNodeEnumerator.MoveNext())
					{
						PrintParamNode printParamNode = paramNodeEnumerator.Current;
						if (printParamNode.InstrumentType == instrumentType.ToString())
						{
							reportSetInfo = printParamNode.ReportSetInfo;
							break;
						}
					}
				}
				Dictionary<PrintReportType, PrintTemplateParam> printTemplateParamInfo = null;
				using (List<BloodCellPrintTemplateNode>.Enumerator templateNodeEnumerator = bloodCellPrintTemplateConfig.PrintTemplateNodes.GetEnumerator())
				{
					while (templateNodeEnumerator.MoveNext())
					{
						BloodCellPrintTemplateNode bloodCellPrintTemplateNode = templateNodeEnumerator.Current;
						if (bloodCellPrintTemplateNode.InstrumentType == instrumentType.ToString())
						{
							printTemplateParamInfo = bloodCellPrintTemplateNode.PrintTemplateParamInfo;
							break;
						}
					}
				}
				// Paper is taken from the template config as a whole, not from a per-analyzer
				// node.
				result = new PrintDetails(reportSetInfo, printTemplateParamInfo, printParamFlagsSpec, bloodCellPrintTemplateConfig.Paper);
			}
			catch (Exception ex)
			{
				// Critical exceptions propagate. Any other is logged and replaced by a default
				// PrintDetails, so callers get an object rather than an exception.
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				if (ExceptionHelper.IsCritialException(ex))
				{
					throw;
				}
				result = new PrintDetails();
			}
			return result;
		}
		public bool UpdatePrintDetails(PrintDetails printDetails, InstrumentType instrumentType)
		{
			// A null input returns false before any config is read or written.
			if (printDetails == null)
			{
				return false;
			}
			bool result;
			try
			{
				PrintParamConfig printParamConfig = ConfigProvider.ReadConfig<PrintParamConfig>();
				using (List<PrintParamNode>.Enumerator paramNodeEnumerator = printParamConfig.PrintParamNodes.GetEnumerator())
				{
					while (paramNodeEnumerator.MoveNext())
					{
						PrintParamNode printParamNode = paramNodeEnumerator.Current;
						if (printParamNode.InstrumentType == instrumentType.ToString())
						{
							// The node is flagged as modified; the template node below is replaced
							// without any such flag.
							printParamNode.ReportSetInfo = printDetails.GetReportSetInfo();
							printParamNode.Modify = true;
							break;
						}
					}
				}
				BloodCellPrintTemplateConfig bloodCellPrintTemplateConfig = ConfigProvider.ReadConfig<BloodCellPrintTemplateConfig>();
				// Paper is shared by every analyzer, so saving for one instrument changes it for
				// all of them.
				bloodCellPrintTemplateConfig.Paper = printDetails.Paper;
				using (List<BloodCellPrintTemplateNode>.Enumerator templateNodeEnumerator = bloodCellPrintTemplateConfig.PrintTemplateNodes.GetEnumerator())
				{
					while (templateNodeEnumerator.MoveNext())
					{
						BloodCellPrintTemplateNode bloodCellPrintTemplateNode = templateNodeEnumerator.Current;
						if (bloodCellPrintTemplateNode.InstrumentType == instrumentType.ToString())
						{
							bloodCellPrintTemplateNode.PrintTemplateParamInfo = printDetails.BloodCellPrintTemplateParamInfo;
							break;
						}
					}
				}
				// The flags config is created fresh, and its Details are replaced wholesale with
				// the caller's specification.
				PrintParamFlagsConfig printParamFlagsConfig = ConfigProvider.New<PrintParamFlagsConfig>();
				printParamFlagsConfig.Details = printDetails.ParamFlagsSpecification;
				// && short-circuits, so if the param config fails to save, the template and flag
				// configs are not saved either. When no node matches the instrument, the configs
				// are still saved with only shared changes such as Paper and the flags.
				result = (printParamConfig.UpdateConfig(false) && bloodCellPrintTemplateConfig.UpdateConfig(false) && printParamFlagsConfig.UpdateConfig(false));
			}
			catch (Exception ex)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				if (ExceptionHelper.IsCritialException(ex))
				{
					throw;
				}
				// Non-critical failures are logged and reported as false.
				result = false;
			}
			return result;
		}
	}
}
