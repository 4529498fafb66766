/*
 * Models one analyzer's request for sample information, identified by sample ID and instrument and
 * optionally by rack and tube position or an LIS order. Only the constructors fill the sample ID,
 * so a query keeps it for life; every other field can change through its property. The copy
 * constructor backs Clone, the TubePosition property packs and unpacks four of the fields
 * together, and Equals, the operators and GetHashCode give value semantics over the whole field
 * set.
 */
namespace Quavito.Hematology.CommonTypes
{
   using System;
   using System.Globalization;
   using Quavito.Hematology.Utility;

   public class AnalyzerQuery : IEquatable<AnalyzerQuery>
   {
      /// <summary>
      /// Readonly, so only the two constructors assign it; GetHashCode relies on it staying fixed.
      /// </summary>
      private readonly string sampleID = string.Empty;
      /// <summary>
      /// Stays at DateTime.MinValue until the CreateTime setter runs, because the main constructor
      /// never sets it.
      /// </summary>
      private DateTime createTime = DateTime.MinValue;
      private int? ctrlID;
      private ItemType projectType;
      private string instrumentSerialNo = string.Empty;
      private string instrumentName = string.Empty;
      private int? shelfNo;
      private int? tubeNo;
      private string shelfCode = string.Empty;
      private string rackIdentifier = string.Empty;
      private bool queryByTubePosition;
      private bool lisOrderInfoEffective;
      private string lisOrderSerialNo = string.Empty;

      /// <summary>
      /// Nulls are refused for the three strings, but an empty string is accepted. The tube
      /// position fields keep their defaults (null numbers, empty codes), both flags are false and
      /// the LIS serial number is empty.
      /// </summary>
      public AnalyzerQuery( string srcSampleID, int? srcCtrlID, ItemType srcProjectType, string srcInstrumentSerialNo, string srcInstrumentName )
      {
         if ( srcSampleID == null )
         {
            throw new ArgumentNullException( "srcSampleID" );
         }

         if ( srcInstrumentSerialNo == null )
         {
            throw new ArgumentNullException( "srcInstrumentSerialNo" );
         }

         if ( srcInstrumentName == null )
         {
            throw new ArgumentNullException( "srcInstrumentName" );
         }

         this.sampleID = srcSampleID;
         this.ctrlID = srcCtrlID;
         this.projectType = srcProjectType;
         this.instrumentSerialNo = srcInstrumentSerialNo;
         this.instrumentName = srcInstrumentName;
      }

      /// <summary>
      /// Copies all thirteen fields one by one; this is the only way besides the main constructor
      /// to set the readonly sampleID, which is why Clone goes through it.
      /// </summary>
      public AnalyzerQuery( AnalyzerQuery src )
      {
         if ( src == null )
         {
            throw new ArgumentNullException( "src" );
         }

         this.sampleID = src.sampleID;
         this.createTime = src.createTime;
         this.ctrlID = src.ctrlID;
         this.projectType = src.projectType;
         this.instrumentSerialNo = src.instrumentSerialNo;
         this.instrumentName = src.instrumentName;
         this.shelfNo = src.shelfNo;
         this.tubeNo = src.tubeNo;
         this.shelfCode = src.shelfCode;
         this.rackIdentifier = src.rackIdentifier;
         this.queryByTubePosition = src.queryByTubePosition;
         this.lisOrderInfoEffective = src.lisOrderInfoEffective;
         this.lisOrderSerialNo = src.lisOrderSerialNo;
      }

      public string SampleID
      {
         get
         {
            return this.sampleID;
         }
      }

      public DateTime CreateTime
      {
         get
         {
            return this.createTime;
         }

         set
         {
            this.createTime = value;
         }
      }

      public int? CtrlID
      {
         get
         {
            return this.ctrlID;
         }
      }

      public ItemType ProjectType
      {
         get
         {
            return this.projectType;
         }

         set
         {
            this.projectType = value;
         }
      }

      public string InstrumentSerialNo
      {
         get
         {
            return this.instrumentSerialNo;
         }

         set
         {
            this.instrumentSerialNo = value;
         }
      }

      public string InstrumentName
      {
         get
         {
            return this.instrumentName;
         }

         set
         {
            this.instrumentName = value;
         }
      }

      public int? ShelfNo
      {
         get
         {
            return this.shelfNo;
         }

         set
         {
            this.shelfNo = value;
         }
      }

      public int? TubeNo
      {
         get
         {
            return this.tubeNo;
         }

         set
         {
            this.tubeNo = value;
         }
      }

      public string ShelfCode
      {
         get
         {
            return this.shelfCode;
         }

         set
         {
            this.shelfCode = value;
         }
      }

      public string RackIdentifier
      {
         get
         {
            return this.rackIdentifier;
         }

         set
         {
            this.rackIdentifier = value;
         }
      }

      /// <summary>
      /// Builds a new TubePosition from the four position fields on each read, so changing the
      /// returned value does not change this query until it is assigned back.
      /// </summary>
      public TubePosition TubePosition
      {
         get
         {
            return new TubePosition( this.ShelfNo, this.TubeNo, this.ShelfCode, this.RackIdentifier );
         }

         // Unpacks by this mapping: RackID goes to shelfNo, TubeID to tubeNo, RackCode to
         // shelfCode and RackIdentifier to rackIdentifier; the getter passes them back in the same
         // order.
         set
         {
            this.shelfNo = value.RackID;
            this.tubeNo = value.TubeID;
            this.shelfCode = value.RackCode;
            this.rackIdentifier = value.RackIdentifier;
         }
      }

      public bool QueryByTubePosition
      {
         get
         {
            return this.queryByTubePosition;
         }

         set
         {
            this.queryByTubePosition = value;
         }
      }

      public bool LisOrderInfoEffective
      {
         get
         {
            return this.lisOrderInfoEffective;
         }

         set
         {
            this.lisOrderInfoEffective = value;
         }
      }

      public string LisOrderSerialNo
      {
         get
         {
            return this.lisOrderSerialNo;
         }

         set
         {
            this.lisOrderSerialNo = value;
         }
      }

      public static bool operator ==( AnalyzerQuery obj1, AnalyzerQuery obj2 )
      {
         return ObjectHelper.Equals( obj1, obj2 );
      }

      /// <summary>
      /// Defined as the exact negation of ==, so the two operators can never both be true for one
      /// pair.
      /// </summary>
      public static bool operator !=( AnalyzerQuery obj1, AnalyzerQuery obj2 )
      {
         return !ObjectHelper.Equals( obj1, obj2 );
      }

      /// <summary>
      /// Returns object, so callers cast the result back to AnalyzerQuery.
      /// </summary>
      public object Clone()
      {
         return new AnalyzerQuery( this );
      }

      /// <summary>
      /// A query equals another only when all thirteen fields match, creation time and LIS fields
      /// included.
      /// </summary>
      public bool Equals( AnalyzerQuery other )
      {
         if ( object.ReferenceEquals( other, null ) )
         {
            return false;
         }

         // Strings are compared by value, and the lifted nullable == treats two nulls as equal but
         // null and a value as different; for example, ctrlID null against 5 yields false.
         if ( this.sampleID != other.sampleID || this.createTime != other.createTime || this.ctrlID != other.ctrlID || this.projectType != other.projectType ||
            this.instrumentSerialNo != other.instrumentSerialNo || this.instrumentName != other.instrumentName || this.shelfNo != other.shelfNo ||
            this.tubeNo != other.tubeNo || this.shelfCode != other.shelfCode || this.rackIdentifier != other.rackIdentifier ||
            this.queryByTubePosition != other.queryByTubePosition || this.lisOrderInfoEffective != other.lisOrderInfoEffective ||
            this.lisOrderSerialNo != other.lisOrderSerialNo )
         {
            return false;
         }

         return true;
      }

      public override bool Equals( object obj ) 
      {
         return this.Equals( obj as AnalyzerQuery );
      }

      /// <summary>
      /// Hashes on the sample ID alone; equal queries always share a sample ID, so the hash stays
      /// consistent with Equals, while queries for one sample that differ elsewhere collide.
      /// </summary>
      public override int GetHashCode()
      {
         return this.sampleID.GetHashCode();
      }

      /// <summary>
      /// The creation time is printed as yyyyMMddHHmmss under the label queryTime, so an unset time
      /// shows as 00010101000000; null shelf or tube numbers print as empty text between the
      /// parentheses.
      /// </summary>
      public override string ToString()
      {
         return string.Format( CultureInfo.CurrentCulture,
            "AnalyzerQuery(sampleID={0}, queryTime={1}, ctrlID={2}, projectType={3}, instrumentSerialNo={4}, instrumentName={5}, tubepos=({6}-{7}, {8}, {9}), queryByTubePosition={10}, lisOrderInfo=({11}, {12}))",
            this.sampleID, this.createTime.ToString("yyyyMMddHHmmss"), this.ctrlID, this.projectType, this.instrumentSerialNo, this.instrumentName, this.shelfNo, this.tubeNo,
            this.shelfCode, this.rackIdentifier, this.queryByTubePosition, this.lisOrderInfoEffective, this.lisOrderSerialNo );
      }
   }
}
