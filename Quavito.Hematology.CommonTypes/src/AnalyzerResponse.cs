/*
 * Holds an answer to an analyzer query: a success flag, the acknowledged control ID, and analysis,
 * sample, patient, observation and original-mode details. IsSkip combines the response flags with
 * a transmit setting read from configuration on each call to decide whether the response should be
 * skipped. OriginalAnalyseModeInfo is a small cloneable value pair of a mode string and its
 * source. Both classes give value equality through Equals and the == and != operators.
 */
namespace Quavito.Hematology.CommonTypes
{
   using System;
   using System.Globalization;
   using Quavito.Hematology.ConfigService;
   using Quavito.Hematology.Utility;

   public class AnalyzerResponse : IEquatable<AnalyzerResponse>
   {
      private bool isOk;
      private int ackCtrlID;
      private bool hasASResponse;
      /// <summary>
      /// Each detail object starts as a new empty instance, so a default-built response has no null
      /// details.
      /// </summary>
      private AnalyseInfo analyzeInfo = new AnalyseInfo();
      private SampleInfo sampleInfo = new SampleInfo();
      private PatientInfo patientInfo = new PatientInfo();
      private ReportObservationInfo observationInfo = new ReportObservationInfo();
      private OriginalAnalyseModeInfo originModeInfo = new OriginalAnalyseModeInfo();

      public AnalyzerResponse()
      {
      }

      /// <summary>
      /// Stores clones of the three detail objects, so later changes to the caller's instances do
      /// not reach this response. Observation and original-mode details keep their empty defaults,
      /// and hasASResponse starts false.
      /// </summary>
      public AnalyzerResponse( bool srcIsOk, int srcAckCtrlID, AnalyseInfo srcAnalyzeInfo, SampleInfo srcSampleInfo, PatientInfo srcPatientInfo )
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

         this.isOk = srcIsOk;
         this.ackCtrlID = srcAckCtrlID;
         this.analyzeInfo = (AnalyseInfo)srcAnalyzeInfo.Clone();
         this.sampleInfo = (SampleInfo)srcSampleInfo.Clone();
         this.patientInfo = (PatientInfo)srcPatientInfo.Clone();
      }

      /// <summary>
      /// Reads ServerTransmitConfig through ConfigProvider on each access, so a configuration
      /// change takes effect on the next read without rebuilding the response.
      /// </summary>
      public bool IsSkip
      {
         get
         {
            ServerTransmitConfig config = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            // A missing configuration counts as not receiving sample results from the LIS.
            bool isTransmitToLis = null != config && config.TransmitInfo.ReceivingSampleResultFromLIS;
            if ( isTransmitToLis )
            {
               // With LIS results received, an ok response whose analysis mode is null or empty is
               // skipped too; for example, HasASResponse false, isOk true and AnalyseMode empty
               // gives true, while the same response with the setting off gives false.
               return this.HasASResponse || ( this.isOk && string.IsNullOrEmpty(this.analyzeInfo.AnalyseMode) );
            }
            return this.HasASResponse;
         }
      }
      public bool IsOk
      {
         get
         {
            return this.isOk;
         }

         set
         {
            this.isOk = value;
         }
      }

      public bool HasASResponse
      {
         get
         {
            return this.hasASResponse;
         }

         set
         {
            this.hasASResponse = value;
         }
      }

      public int AckCtrlID
      {
         get
         {
            return this.ackCtrlID;
         }

         set
         {
            this.ackCtrlID = value;
         }
      }

      public AnalyseInfo AnalyzeInfo
      {
         get
         {
            return this.analyzeInfo;
         }

         // Unlike the constructor, the setters store the given reference without cloning it.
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

      public OriginalAnalyseModeInfo OriginModeInfo
      {
         get
         {
            return this.originModeInfo;
         }

         set
         {
            this.originModeInfo = value;
         }
      }

      public static bool operator ==( AnalyzerResponse obj1, AnalyzerResponse obj2 )
      {
         return ObjectHelper.Equals( obj1, obj2 );
      }

      public static bool operator !=( AnalyzerResponse obj1, AnalyzerResponse obj2 )
      {
         return !ObjectHelper.Equals( obj1, obj2 );
      }

      /// <summary>
      /// Compares seven fields, using each detail type's own == operator for the nested objects;
      /// observationInfo is not part of the comparison.
      /// </summary>
      public bool Equals( AnalyzerResponse other )
      {
         if ( object.ReferenceEquals( other, null ) )
         {
            return false;
         }

         if ( this.isOk != other.isOk || this.ackCtrlID != other.ackCtrlID || this.analyzeInfo != other.analyzeInfo || this.sampleInfo != other.sampleInfo ||
              this.patientInfo != other.patientInfo || this.hasASResponse != other.hasASResponse || this.originModeInfo != other.originModeInfo )
         {
            return false;
         }

         return true;
      }

      public override bool Equals( object obj )
      {
         return this.Equals( obj as AnalyzerResponse );
      }

      /// <summary>
      /// Hashes on the sample details only, which equal responses always share since sampleInfo is
      /// one of the compared fields.
      /// </summary>
      public override int GetHashCode()
      {
         return this.sampleInfo.GetHashCode();
      }

      /// <summary>
      /// Lists the same fields Equals compares except the original-mode details.
      /// </summary>
      public override string ToString()
      {
         return string.Format( CultureInfo.CurrentCulture,
            "AnalyzerResponse(isOk={0}, ackCtrlID={1}, analyzeInfo={2}, sampleInfo={3}, patientInfo={4}, hasASResponse={5})",
            this.isOk, this.ackCtrlID, this.analyzeInfo, this.sampleInfo, this.patientInfo, this.hasASResponse );
      }
   }

   /// <summary>
   /// Pairs an original analysis mode string with the ModeSource it came from; the mode defaults to
   /// empty and the source to the enum's default value.
   /// </summary>
   public class OriginalAnalyseModeInfo : ICloneable, IEquatable<OriginalAnalyseModeInfo>
   {
      private ModeSource originalModeSource ;
      private string originalAnalyseMode = string.Empty;

      public OriginalAnalyseModeInfo()
      {
      }

      public OriginalAnalyseModeInfo( string srcOriginalAnalyseMode, ModeSource srcOriginalModeSource )
      {
         this.originalAnalyseMode = srcOriginalAnalyseMode;
         this.originalModeSource = srcOriginalModeSource;
      }

      /// <summary>
      /// Copies both fields; it backs Clone, which returns object for callers to cast.
      /// </summary>
      public OriginalAnalyseModeInfo( OriginalAnalyseModeInfo src )
      {
         if ( src == null )
         {
            throw new ArgumentNullException( "src" );
         }

         this.originalModeSource = src.originalModeSource ;
         this.originalAnalyseMode = src.originalAnalyseMode;
      }

      public string OriginalAnalyseMode
      {
         get
         {
            return this.originalAnalyseMode;
         }

         set
         {
            this.originalAnalyseMode = value;
         }
      }

      public ModeSource OriginalModeSource
      {
         get
         {
            return this.originalModeSource;
         }

         set
         {
            this.originalModeSource = value;
         }
      }

      public object Clone()
      {
         return new OriginalAnalyseModeInfo( this );
      }

      /// <summary>
      /// Equal only when both the mode string and its source match.
      /// </summary>
      public bool Equals( OriginalAnalyseModeInfo other )
      {
         if ( object.ReferenceEquals( other, null ) )
         {
            return false;
         }

         if ( this.originalAnalyseMode != other.originalAnalyseMode || this.originalModeSource != other.originalModeSource)
         {
            return false;
         }

         return true;
      }

      public override bool Equals( object obj )
      {
         return this.Equals( obj as OriginalAnalyseModeInfo );
      }

      /// <summary>
      /// Hashes on the mode string alone, consistent with Equals because equal instances share that
      /// string.
      /// </summary>
      public override int GetHashCode()
      {
         return this.originalAnalyseMode.GetHashCode();
      }

      public static bool operator ==( OriginalAnalyseModeInfo obj1, OriginalAnalyseModeInfo obj2 )
      {
         return ObjectHelper.Equals( obj1, obj2 );
      }

      public static bool operator !=( OriginalAnalyseModeInfo obj1, OriginalAnalyseModeInfo obj2 )
      {
         return !ObjectHelper.Equals( obj1, obj2 );
      }
   }

}
