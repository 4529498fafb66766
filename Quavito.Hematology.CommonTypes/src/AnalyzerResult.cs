/*
 * Represents one blood-routine analysis result: analysis, sample, patient, audit, parameter,
 * alarm, graph, work-day and expansion data gathered into one object derived from
 * AnalyzerResultBase. The base-class members TestType, AnalyzeTime, Tester, Parameters and
 * GetAnalyseInfo are answered from these fields, so generic code can read any result the same way.
 * AnalyzerResultFormattingParam carries the text appended to reviewed parameter results.
 */
namespace Quavito.Hematology.CommonTypes
{
   using System;
   using System.Globalization;

   public class AnalyzerResult : AnalyzerResultBase
   {
      private AnalyseInfo analyzeInfo;
      private SampleInfo sampleInfo;
      private PatientInfo patientInfo;
      private ReportAuditInfo auditInfo;
      private Parameters testParameters;
      private AbnormalAlarm alarms;
      /// <summary>
      /// Formatting and observation data are created here, so both constructors start with a
      /// non-null instance unless the second is given another.
      /// </summary>
      private AnalyzerResultFormattingParam formattingParam = new AnalyzerResultFormattingParam();
      private ReportObservationInfo observationInfo = new ReportObservationInfo();
      private GraphData graphData;
      /// <summary>
      /// Neither constructor sets this, so WorkDay stays null until its setter is used.
      /// </summary>
      private WorkDay workDay;
      private SampleExpandInfo sampleExpandInfo;

      /// <summary>
      /// Fills every detail with a new empty instance except workDay.
      /// </summary>
      public AnalyzerResult()
      {
         this.analyzeInfo = new AnalyseInfo();
         this.sampleInfo = new SampleInfo();
         this.auditInfo = new ReportAuditInfo();
         this.patientInfo = new PatientInfo();
         this.testParameters = new Parameters();
         this.alarms = new AbnormalAlarm();
         this.graphData = new GraphData();
         this.sampleExpandInfo = new SampleExpandInfo();
      }

      /// <summary>
      /// Stores the given objects themselves, not copies, so the caller and this result share them.
      /// Every argument but the audit info is checked for null.
      /// </summary>
      public AnalyzerResult( AnalyseInfo srcAnalyzeInfo,
         SampleInfo srcSampleInfo,
         PatientInfo srcPatientInfo,
         ReportAuditInfo srcAuditInfo,
         Parameters srcParameters,
         AbnormalAlarm srcAlarms,
         GraphData srcGraphData,
         AnalyzerResultFormattingParam srcFormattingParam,
         SampleExpandInfo srcSampleExpandInfo )
      {
         if ( srcAnalyzeInfo == null )
         {
            throw new ArgumentNullException( "srcAnalyzeInfo" );
         }

         if ( srcSampleInfo == null )
         {
            throw new ArgumentNullException( "srcSampleInfo" );
         }

         if ( srcPatientInfo == null )
         {
            throw new ArgumentNullException( "srcPatientInfo" );
         }

         if ( srcParameters == null )
         {
            throw new ArgumentNullException( "srcParameters" );
         }

         if ( srcAlarms == null )
         {
            throw new ArgumentNullException( "srcAlarms" );
         }

         if ( srcGraphData == null )
         {
            throw new ArgumentNullException( "srcGraphData" );
         }

         if ( srcFormattingParam == null )
         {
            throw new ArgumentNullException( "srcFormattingParam" );
         }

         if ( srcSampleExpandInfo == null )
         {
            throw new ArgumentNullException( "srcSampleExpandInfo" );
         }

         this.analyzeInfo = srcAnalyzeInfo;
         this.sampleInfo = srcSampleInfo;
         this.patientInfo = srcPatientInfo;
         // Audit info is not checked, so it may be null after this constructor.
         this.auditInfo = srcAuditInfo;
         this.testParameters = srcParameters;
         this.alarms = srcAlarms;
         this.graphData = srcGraphData;
         this.formattingParam = srcFormattingParam;
         this.sampleExpandInfo = srcSampleExpandInfo;
      }

      public AnalyseInfo AnalyzeInfo
      {
         get
         {
            return this.analyzeInfo;
         }

         set
         {
            this.analyzeInfo = value;
         }
      }

      public SampleInfo SampleInfo
      {
         get
         {
            return this.sampleInfo;
         }

         set
         {
            this.sampleInfo = value;
         }
      }

      public PatientInfo PatientInfo
      {
         get
         {
            return this.patientInfo;
         }

         set
         {
            this.patientInfo = value;
         }
      }

      public ReportObservationInfo ObservationInfo
      {
         get
         {
            return this.observationInfo;
         }

         set
         {
            this.observationInfo = value;
         }
      }

      public ReportAuditInfo AuditInfo
      {
         get
         {
            return this.auditInfo;
         }

         set
         {
            this.auditInfo = value;
         }
      }

      public Parameters TestParameters
      {
         get
         {
            return this.testParameters;
         }

         set
         {
            this.testParameters = value;
         }
      }

      public AbnormalAlarm Alarms
      {
         get
         {
            return this.alarms;
         }

         set
         {
            this.alarms = value;
         }
      }

      public GraphData GraphData
      {
         get
         {
            return this.graphData;
         }

         set
         {
            this.graphData = value;
         }
      }

      public AnalyzerResultFormattingParam FormattingParam
      {
         get
         {
            return this.formattingParam;
         }

         set
         {
            this.formattingParam = value;
         }
      }

      public WorkDay WorkDay
      {
         get
         {
            return this.workDay;
         }

         set
         {
            this.workDay = value;
         }
      }
      public SampleExpandInfo SampleExpandInfo
      {
         get
         {
            return this.sampleExpandInfo;
         }

         set
         {
            this.sampleExpandInfo = value;
         }
      }
      /// <summary>
      /// Fixed at BloodRoutine for every instance, whatever the stored data say.
      /// </summary>
      public override TestType TestType
      {
         get
         {
            return TestType.BloodRoutine;
         }
      }

      /// <summary>
      /// Null when no analysis info is set; otherwise the analysis info's AnalyseTime, converted to
      /// a nullable DateTime.
      /// </summary>
      public override DateTime? AnalyzeTime
      {
         get
         {
            return this.analyzeInfo == null ? (DateTime?)null : this.analyzeInfo.AnalyseTime;
         }
      }

      /// <summary>
      /// Returns an empty string rather than null when the analysis info is missing.
      /// </summary>
      public override string Tester
      {
         get
         {
            if ( this.AnalyzeInfo == null )
            {
               return string.Empty;
            }

            return this.analyzeInfo.Tester;
         }
      }

      /// <summary>
      /// Shares the testParameters field with TestParameters, so setting either property changes
      /// what both return.
      /// </summary>
      public override Parameters Parameters
      {
         get
         {
            return this.testParameters;
         }

         set
         {
            this.testParameters = value;
         }
      }

      /// <summary>
      /// Uses as, so the result is null when the stored analysis info is not of the requested type,
      /// rather than throwing.
      /// </summary>
      public override TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
      {
         return this.analyzeInfo as TAnalyzeInfo;
      }

      /// <summary>
      /// Reads the sample ID and instrument type from the nested objects.
      /// </summary>
      public override string ToString()
      {
         return string.Format( CultureInfo.CurrentCulture, "AnalyzerResult(SampleID={0}, InstrumentType={1})", this.sampleInfo.SampleID, this.analyzeInfo.InstrumentType );
      }
   }

   /// <summary>
   /// Carries the suffix for reviewed parameter results; the default constructor leaves it empty.
   /// </summary>
   public class AnalyzerResultFormattingParam
   {
      private string reviewedParamResultPostfix = string.Empty;

      public AnalyzerResultFormattingParam()
      {
      }

      /// <summary>
      /// A null suffix is refused, while the property setter accepts any value.
      /// </summary>
      public AnalyzerResultFormattingParam( string srcReviewedParamResultPostfix )
      {
         if ( null == srcReviewedParamResultPostfix )
         {
            throw new ArgumentNullException( "srcReviewedParamResultPostfix" );
         }

         this.reviewedParamResultPostfix = srcReviewedParamResultPostfix;
      }

      public string ReviewedParamResultPostfix
      {
         get
         {
            return this.reviewedParamResultPostfix;
         }

         set
         {
            this.reviewedParamResultPostfix = value;
         }
      }
   }
}
