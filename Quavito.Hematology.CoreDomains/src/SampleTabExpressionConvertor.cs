/*
 * Holds lookup tables that turn a filter value chosen on a sample tab into a predicate over a
 * SampleSummary and the active ISampleQuerierFilterCondition. Each table is built once by its
 * Create method when the type is first used, kept in a private static field and returned by a
 * read-only property. Most predicates pass f.ReportTypes to a SampleSummary method, so the filter
 * condition decides which reports of a sample are looked at. Most tables map a None key to a
 * predicate that accepts every sample, so a caller can combine several criteria without
 * special-casing one that is unset. The analyze-mode table is keyed by strings from
 * AnalyzeModeWords.AllModes rather than by an enum.
 */
using System;
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
namespace Quavito.Hematology.CoreDomains
{
	internal class SampleTabExpressionConvertor
	{
		/// <summary>
		/// Static initializers run once, in declaration order, before any member is first used. No
		/// Create method reads another table, so reordering these fields does not change any
		/// result. An exception thrown by any Create method surfaces as a
		/// TypeInitializationException, and every later access to the class throws as well.
		/// </summary>
		private static Dictionary<SampleTabType, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> normallyUserAccessableSampleExpression = CreateNormallyUserAccessableSampleExpression();
		/// <summary>
		/// The getter returns the shared dictionary itself, not a copy, so an entry one caller adds
		/// or replaces is seen by every other caller. The same holds for each property below.
		/// </summary>
		public static Dictionary<SampleTabType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> NormallyUserAccessableSampleExpression
		{ 
			get 
			{
			return normallyUserAccessableSampleExpression;
			} 
		}

		/// <summary>
		/// Only None, Blood and BodyFluid have entries. An indexer lookup for any other ItemType
		/// throws KeyNotFoundException.
		/// </summary>
		private static Dictionary<ItemType, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> projectTypeExpression = CreateProjectTypeExpression();
		public static Dictionary<ItemType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> ProjectTypeExpression
		{ 
			get 
			{
			return projectTypeExpression;
			} 
		}

		/// <summary>
		/// Keyed by ReexamState. The predicates overlap rather than partition the samples; see
		/// CreateReexamStateExpression.
		/// </summary>
		private static Dictionary<ReexamState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> reexamStateExpression = CreateReexamStateExpression();
		public static Dictionary<ReexamState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> ReexamStateExpression
		{ 
			get 
			{
			return reexamStateExpression;
			} 
		}

		/// <summary>
		/// Keyed by the tab's own state enum. Each predicate tests a SampleState value, which is
		/// not always the one with the same name.
		/// </summary>
		private static Dictionary<SampleTabSampleState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> sampleStateExpression = CreateSampleStateExpression();
		public static Dictionary<SampleTabSampleState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> SampleStateExpression
		{ 
			get 
			{
			return sampleStateExpression;
			} 
		}

		/// <summary>
		/// Keyed by SampleScanState directly, not by a SampleTab-prefixed enum as most other tables
		/// are.
		/// </summary>
		private static Dictionary<SampleScanState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> scanStateExpression = CreateScanStateExpression();
		public static Dictionary<SampleScanState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> ScanStateExpression
		{ 
			get 
			{
			return scanStateExpression;
			} 
		}

		private static Dictionary<SampleTabPrintState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> printStateExpression = CreatePrintStateExpression();
		public static Dictionary<SampleTabPrintState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> PrintStateExpression
		{ 
			get 
			{
			return printStateExpression;
			} 
		}

		/// <summary>
		/// Holds the same kind of predicate as the tables named ...Expression.
		/// </summary>
		private static Dictionary<SampleTabDangerState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> dangerStateConvertorMap = CreateDangerStateConvertorMap();
		public static Dictionary<SampleTabDangerState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> DangerStateConvertorMap
		{ 
			get 
			{
			return dangerStateConvertorMap;
			} 
		}

		private static Dictionary<SampleTabCommunicationState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> transmitStateExpression = CreateTransmitStateExpression();
		public static Dictionary<SampleTabCommunicationState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> TransmitStateExpression
		{ 
			get 
			{
			return transmitStateExpression;
			} 
		}

		/// <summary>
		/// Per-report TAT tests, gated by ReportTypeHelper.ConcernTat; see
		/// CreateTATStateConvertorMap for which TATState each key tests.
		/// </summary>
		private static Dictionary<SampleTabTATState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> tatStateConvertorMap = CreateTATStateConvertorMap();
		public static Dictionary<SampleTabTATState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> TATStateConvertorMap
		{ 
			get 
			{
				return tatStateConvertorMap;
			} 
		}

		private static Dictionary<SampleTabEmergencyState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> emergencyStateConvertorMap = CreateEmergencyStateConvertorMap();
		public static Dictionary<SampleTabEmergencyState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> EmergencyStateConvertorMap
		{ 
			get 
			{
			return emergencyStateConvertorMap;
			} 
		}

		/// <summary>
		/// Flag tests against the sample-level SampleAlertFlags. These predicates ignore f
		/// entirely.
		/// </summary>
		private static Dictionary<AbnormalAlertType, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> abnormalAlertExpression = CreateAbnormalAlertExpression();
		public static Dictionary<AbnormalAlertType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> AbnormalAlertExpression
		{ 
			get 
			{
			return abnormalAlertExpression;
			} 
		}

		private static Dictionary<BloodMode, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> bloodModeExpression = CreateBloodModeExpression();
		public static Dictionary<BloodMode, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> BloodModeExpression
		{ 
			get 
			{
			return bloodModeExpression;
			} 
		}

		private static Dictionary<SampleMode, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> sampleModeExpression = CreateSampleModeExpression();
		public static Dictionary<SampleMode, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> SampleModeExpression
		{ 
			get 
			{
			return sampleModeExpression;
			} 
		}

		/// <summary>
		/// Keys are the strings AnalyzeModeWords.AllModes held at type initialization. The
		/// dictionary uses the default string comparer, which is ordinal and case-sensitive, so a
		/// mode spelled in a different case finds no entry.
		/// </summary>
		private static Dictionary<string, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> analyzeModeExpression = CreateAnalyzeModeExpression();
		public static Dictionary<string, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> AnalyzeModeExpression
		{ 
			get 
			{
			return analyzeModeExpression;
			} 
		}


		/// <summary>
		/// Fills seven tab types with the same test: a sample passes if IsNormallyUserAccessable
		/// holds for the filter's report types or its IsUserAccessableInvalid flag is set. Tab
		/// types not listed here get no entry.
		/// </summary>
		private static Dictionary<SampleTabType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateNormallyUserAccessableSampleExpression()
		{
			var normallyUserAccessableSampleExpMap = new Dictionary<SampleTabType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			// Each tab gets its own delegate instance even though the logic is identical. Editing
			// one entry changes the rule for that tab alone; changing it for every tab means
			// editing all seven.
			normallyUserAccessableSampleExpMap[SampleTabType.Today] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
			};

			normallyUserAccessableSampleExpMap[SampleTabType.Query] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
			};
            normallyUserAccessableSampleExpMap[SampleTabType.RackCache] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
            {
                return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
            };
            normallyUserAccessableSampleExpMap[SampleTabType.Consistency] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
            {
                return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
            };
			normallyUserAccessableSampleExpMap[SampleTabType.HbA1c] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
			};
			normallyUserAccessableSampleExpMap[SampleTabType.Worklist] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
			};
            normallyUserAccessableSampleExpMap[SampleTabType.Custom1] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
            {
                return s.IsNormallyUserAccessable(f.ReportTypes) || s.IsUserAccessableInvalid;
            };
			return normallyUserAccessableSampleExpMap;
		}

		/// <summary>
		/// ItemType.None accepts every sample. Blood and BodyFluid compare the sample-level
		/// ItemType directly and never read f.ReportTypes.
		/// </summary>
		private static Dictionary<ItemType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateProjectTypeExpression()
		{
			var projectTypeExpMap = new Dictionary<ItemType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			projectTypeExpMap[ItemType.None] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			projectTypeExpMap[ItemType.Blood] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.ItemType == ItemType.Blood;
			};

			projectTypeExpMap[ItemType.BodyFluid] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.ItemType == ItemType.BodyFluid;
			};

			return projectTypeExpMap;
		}

		/// <summary>
		/// A sample that meets the reexam condition for the filter's report types and is also
		/// micro-checked passes both Reexam and Smear. None passes only when neither holds.
		/// </summary>
		private static Dictionary<ReexamState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateReexamStateExpression()
		{
			var reexamStateExpMap = new Dictionary<ReexamState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			// Here None is a real criterion, unlike the None keys of the other tables, which
			// accept everything.
			reexamStateExpMap[ReexamState.None] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return !s.MeetReexamFilterCondition(f.ReportTypes) && !s.IsMicroChecked;
			};

			reexamStateExpMap[ReexamState.Reexam] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.MeetReexamFilterCondition(f.ReportTypes);
			};

			reexamStateExpMap[ReexamState.Smear] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMicroChecked;
			};

			return reexamStateExpMap;
		}

		/// <summary>
		/// Each predicate checks the reports selected by f.ReportTypes against a single
		/// SampleState, except Uncomplete.
		/// </summary>
		private static Dictionary<SampleTabSampleState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateSampleStateExpression()
		{
			var sampleStateExpMap = new Dictionary<SampleTabSampleState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			// Most tab states test the SampleState of the same name; PreAudited tests
			// UnCompletedAudited and WaitComm tests Completed. Keep these pairs aligned when either
			// enum changes.
			sampleStateExpMap[SampleTabSampleState.WaitManualAudit] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.WaitManualAudit);
			};

			sampleStateExpMap[SampleTabSampleState.WaitMicroCheckAudit] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.WaitMicroCheckAudit);
			};

			sampleStateExpMap[SampleTabSampleState.AutoAudited] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.AutoAudited);
			};

			sampleStateExpMap[SampleTabSampleState.ManualAudited] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.ManualAudited);
			};

			sampleStateExpMap[SampleTabSampleState.MicroCheckAudited] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.MicroCheckAudited);
			};

			sampleStateExpMap[SampleTabSampleState.PreAudited] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.UnCompletedAudited);
			};

			sampleStateExpMap[SampleTabSampleState.Uncomplete] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				// Uncomplete uses its own SampleSummary test instead of matching a single target
				// SampleState.
				return s.IsMatchUnCompleteState(f.ReportTypes);
			};

			sampleStateExpMap[SampleTabSampleState.WaitComm] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportState(f.ReportTypes, SampleState.Completed);
			};
			return sampleStateExpMap;
		}

		/// <summary>
		/// Scan states are read from two separate flags, so they do not partition the samples. An
		/// invalid sample whose IsUserAccessableInvalid flag is false passes neither ScanOK nor
		/// ScanFail; only None accepts it.
		/// </summary>
		private static Dictionary<SampleScanState, Func<SampleSummary, ISampleQuerierFilterCondition,bool>> CreateScanStateExpression()
		{
			var scanStateExpMap = new Dictionary<SampleScanState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			scanStateExpMap[SampleScanState.ScanOK] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return !s.IsInvalid;
			};

			scanStateExpMap[SampleScanState.ScanFail] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsUserAccessableInvalid;
			};

			scanStateExpMap[SampleScanState.None] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			return scanStateExpMap;
		}

		/// <summary>
		/// None accepts every sample. The other keys compare the print state of the reports
		/// selected by f.ReportTypes through IsMatchTargetReportPrintState.
		/// </summary>
		private static Dictionary<SampleTabPrintState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreatePrintStateExpression()
		{
			var printStateExpMap = new Dictionary<SampleTabPrintState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			printStateExpMap[SampleTabPrintState.None] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			printStateExpMap[SampleTabPrintState.HasPrinted] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportPrintState(f.ReportTypes, SamplePrintState.HasPrinted) || s.IsMatchTargetReportPrintState(f.ReportTypes, SamplePrintState.HasPrinted);
			};

			// NotPrinted tests SamplePrintState.NotPrinted for the reports the filter selects.
			printStateExpMap[SampleTabPrintState.NotPrinted] = (SampleSummary s,ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetReportPrintState(f.ReportTypes, SamplePrintState.NotPrinted);
			};

			return printStateExpMap;
		}

		/// <summary>
		/// Danger and General share the report-type gate ReportTypeHelper.ConcernDanger and differ
		/// only in the sample-level IsDanger flag. For a given report the two inner tests never
		/// both pass, and a report whose type does not concern danger passes neither.
		/// </summary>
		private static Dictionary<SampleTabDangerState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateDangerStateConvertorMap()
		{
			var dangerStateConvertorMap = new Dictionary<SampleTabDangerState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			dangerStateConvertorMap[SampleTabDangerState.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			// IsDanger belongs to the sample, not to reportSummary, so the inner test varies from
			// report to report only through the report's type.
			dangerStateConvertorMap[SampleTabDangerState.Danger] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					return ReportTypeHelper.ConcernDanger(reportSummary.Type) && s.IsDanger;
				});
			};

			dangerStateConvertorMap[SampleTabDangerState.General] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					return ReportTypeHelper.ConcernDanger(reportSummary.Type) && !s.IsDanger;
				});
			};

			return dangerStateConvertorMap;
		}

		/// <summary>
		/// The Warning tab value matches reports whose TATState is Running. The Fail tab value
		/// matches reports whose TATState is Warning. Both apply only to report types for which
		/// ReportTypeHelper.ConcernTat holds.
		/// </summary>
		private static Dictionary<SampleTabTATState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateTATStateConvertorMap()
		{
			var tatStateConvertorMap = new Dictionary<SampleTabTATState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			tatStateConvertorMap[SampleTabTATState.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			tatStateConvertorMap[SampleTabTATState.Warning] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					return ReportTypeHelper.ConcernTat(reportSummary.Type) &&
						reportSummary.TATState == TATState.Running;
				});
			};

			tatStateConvertorMap[SampleTabTATState.Fail] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					return ReportTypeHelper.ConcernTat(reportSummary.Type) &&
						reportSummary.TATState == TATState.Warning;
				});
			};

			return tatStateConvertorMap;
		}

		/// <summary>
		/// The inner tests compare the sample's EmergencyState and ignore their reportSummary
		/// argument, so every report IsMatchTargetState hands them gets the same answer. The ==
		/// operator on strings is ordinal and case-sensitive, so a value of "stat" does not match
		/// STAT.
		/// </summary>
		private static Dictionary<SampleTabEmergencyState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateEmergencyStateConvertorMap()
		{
			var emergencyStateConvertorMap = new Dictionary<SampleTabEmergencyState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			emergencyStateConvertorMap[SampleTabEmergencyState.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			emergencyStateConvertorMap[SampleTabEmergencyState.STAT] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					return s.EmergencyState == "STAT";
				});
			};

			emergencyStateConvertorMap[SampleTabEmergencyState.ASAP] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					return s.EmergencyState == "ASAP";
				});
			};

			emergencyStateConvertorMap[SampleTabEmergencyState.Routine] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsMatchTargetState(f.ReportTypes, (reportSummary) =>
				{
					// Routine also matches an empty EmergencyState. A null value equals neither
					// literal, so it matches no emergency key except None.
					return s.EmergencyState == "Routine"
						|| s.EmergencyState == "";
				});
			};

			return emergencyStateConvertorMap;
		}

		/// <summary>
		/// None accepts every sample. The other three keys each call their own SampleSummary method
		/// with f.ReportTypes.
		/// </summary>
		private static Dictionary<SampleTabCommunicationState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateTransmitStateExpression()
		{
			var transmitStateExpMap = new Dictionary<SampleTabCommunicationState, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();
			transmitStateExpMap[SampleTabCommunicationState.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			transmitStateExpMap[SampleTabCommunicationState.HasCommunicate] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsCommunicateOk(f.ReportTypes);
			};

			transmitStateExpMap[SampleTabCommunicationState.NotCommunicate] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsNotCommunicate(f.ReportTypes);
			};

			transmitStateExpMap[SampleTabCommunicationState.Fail] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.IsCommunicateFail(f.ReportTypes);
			};
			return transmitStateExpMap;
		}

		/// <summary>
		/// Each non-None key tests one flag by masking. Example: if SampleAlertFlags holds Error
		/// and Diff, the Error and Diff predicates pass, Morphology and Couting fail, and None
		/// passes regardless.
		/// </summary>
		private static Dictionary<AbnormalAlertType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateAbnormalAlertExpression()
		{
			var abnormalAlertExpression = new Dictionary<AbnormalAlertType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			abnormalAlertExpression[AbnormalAlertType.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			// Choosing Error does not exclude a sample that also carries other alert flags. Any
			// such exclusion is left to whatever combines the predicates.
			abnormalAlertExpression[AbnormalAlertType.Error] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return (s.SampleAlertFlags & AbnormalAlertType.Error) == AbnormalAlertType.Error;
			};

			abnormalAlertExpression[AbnormalAlertType.Morphology] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return (s.SampleAlertFlags & AbnormalAlertType.Morphology) == AbnormalAlertType.Morphology;
			};

			abnormalAlertExpression[AbnormalAlertType.Couting] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return (s.SampleAlertFlags & AbnormalAlertType.Couting) == AbnormalAlertType.Couting;
			};

			abnormalAlertExpression[AbnormalAlertType.Diff] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return (s.SampleAlertFlags & AbnormalAlertType.Diff) == AbnormalAlertType.Diff;
			};
			return abnormalAlertExpression;
		}

		/// <summary>
		/// Each mode key passes itself, with f.ReportTypes, to HasBloodMode. BloodMode.BodyFluid is
		/// a separate criterion from ItemType.BodyFluid in the project-type table, and the two are
		/// tested by different SampleSummary members.
		/// </summary>
		private static Dictionary<BloodMode, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateBloodModeExpression()
		{
			var BloodModeExpression = new Dictionary<BloodMode, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			BloodModeExpression[BloodMode.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			BloodModeExpression[BloodMode.WholeBlood] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasBloodMode(f.ReportTypes, BloodMode.WholeBlood);
			};

			BloodModeExpression[BloodMode.Prediluent] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasBloodMode(f.ReportTypes, BloodMode.Prediluent);
			};

			BloodModeExpression[BloodMode.BodyFluid] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasBloodMode(f.ReportTypes, BloodMode.BodyFluid);
			};

			BloodModeExpression[BloodMode.TinyWholeBlood] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasBloodMode(f.ReportTypes, BloodMode.TinyWholeBlood);
			};
			return BloodModeExpression;
		}

		/// <summary>
		/// None accepts every sample. Each mode key passes its own SampleMode, with f.ReportTypes,
		/// to HasSampleMode.
		/// </summary>
		private static Dictionary<SampleMode, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateSampleModeExpression()
		{
			var sampleModeExpression = new Dictionary<SampleMode, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			sampleModeExpression[SampleMode.None] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return true;
			};

			sampleModeExpression[SampleMode.Manual] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasSampleMode(f.ReportTypes, SampleMode.Manual);
			};

			sampleModeExpression[SampleMode.Auto] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasSampleMode(f.ReportTypes, SampleMode.Auto);
			};

			sampleModeExpression[SampleMode.Manual] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
			{
				return s.HasSampleMode(f.ReportTypes, SampleMode.Manual);
			};

			return sampleModeExpression;
		}

		/// <summary>
		/// Builds one entry per string in AnalyzeModeWords.AllModes, read once at type
		/// initialization, so later changes to that collection are not reflected. Indexer
		/// assignment overwrites a duplicate string, and a null collection or null key throws,
		/// which fails the whole type initializer.
		/// </summary>
		private static Dictionary<string, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> CreateAnalyzeModeExpression()
		{
			var analyzeModeExpression = new Dictionary<string, Func<SampleSummary, ISampleQuerierFilterCondition, bool>>();

			foreach(var mode in AnalyzeModeWords.AllModes)
			{
				// Since C# 5, each foreach iteration has its own mode variable. Every lambda
				// therefore captures the mode of its own iteration, not the last one.
				analyzeModeExpression[mode] = (SampleSummary s, ISampleQuerierFilterCondition f) =>
				{
					return s.HasAnalyzeMode(f.ReportTypes, mode);
				};
			}
			return analyzeModeExpression;
		}
	}
}
