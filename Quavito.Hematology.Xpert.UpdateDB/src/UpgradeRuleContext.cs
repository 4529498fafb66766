/*
 * Unpacks a zipped rule archive into a fresh temp folder and loads one XML rule file from it with
 * whitespace kept. Begin returns a context that holds the folder, the file path and the loaded
 * document. Callers edit Doc and then pass the context to End, which saves the document,
 * compresses that file back to the archive path and deletes the temp folder, so End must follow
 * Begin. The file also declares SQLite scalar functions that SQL can call by the names in their
 * attributes, and version records that test whether an upgrade step applies.
 */
using System;
using System.Data.SQLite;
using System.Xml;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Utility;
using System.IO;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.Xpert.UpdateDB
{
    public class UpgradeRuleContext
    {
        public const string RuleFileName = "Rule.xml";
        public const string PromptRuleFileName = "PromptRule.xml";
        private XmlDocument doc;
        private string tempdir = string.Empty;
        private string tempRuleFilePath = string.Empty ;
        public UpgradeRuleContext( string srcTempdir , string srcTempRuleFilePath , XmlDocument srcDoc ) {
            tempdir = srcTempdir;
            tempRuleFilePath = srcTempRuleFilePath;
            doc = srcDoc;
        }

        public XmlDocument Doc
        {
            get { return doc; }
        }

        public static UpgradeRuleContext Begin( string rulepath , string rulefilename ) {
            var temppath = string.Empty;
            var tempdir = string.Empty;
            bool decompressFolderRes = false;
            var tempRuleFilePath = string.Empty ;
            XmlDocument doc = null;
            try {

                temppath = Path.GetTempPath();
                // A random name under the system temp path gives each Begin call its own
                // extraction folder.
                tempdir = Path.Combine( temppath , Path.GetRandomFileName() );

                var zip = new ZipCompression();
                decompressFolderRes = zip.DecompressFolder( rulepath , tempdir );
                tempRuleFilePath = Path.Combine( tempdir , rulefilename );

                doc = new XmlDocument();
                // Keeping whitespace lets End save the rule file with its original layout rather
                // than reformatted.
                doc.PreserveWhitespace = true;
                doc.Load( tempRuleFilePath );

                return new UpgradeRuleContext( tempdir , tempRuleFilePath , doc );
            } catch( Exception err ) {
                // The error is logged and rethrown; the finally block still logs every local, so
                // values left empty, false or null show how far Begin got.
                GenericLogger<TraceLogger>.RecordInfo( err );
                throw;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo( "UpgradeRuleContext.Begin:finished, rulepath is {0}, rulefilename is {1}, systemppath is {2}, tempdir is {3}, decompressFolderRes is {4}, tempRuleFilePath is {5}, doc is {6}." , rulepath , rulefilename , temppath , tempdir , decompressFolderRes , tempRuleFilePath , doc );
            }
        }


        public static void End( UpgradeRuleContext context , string rulepath ) {

            bool compressFileRes = false;
            bool deleteTempdirRes = false;
            try {
                // A null context does nothing, but the finally block still writes its trace line.
                if( context == null ) {
                    return;
                }
                // Saving first is what carries edits made through Doc into the file that is
                // compressed next.
                context.doc.Save( context.tempRuleFilePath );

                var zip = new ZipCompression();
                compressFileRes = zip.CompressFile( context.tempRuleFilePath , rulepath );
                deleteTempdirRes = FileSystemOperator.DeleteDir( context.tempdir , true );
            } catch( Exception err ) {
                GenericLogger<ExceptionLogger>.RecordInfo( err );
                throw;
            } finally {
                GenericLogger<TraceLogger>.RecordInfo( "UpgradeRuleContext.End:finished, context is {0}, rulepath is {1}, compressFileRes is {2}, deleteTempdirRes is {3}." , context , rulepath , compressFileRes , deleteTempdirRes );
            }
        }
    }




  /// <summary>
  /// The attribute exposes this to SQL as GetCrpAlarmFun with one argument. A blob argument is
  /// converted by AbnormalAlarm.GetAlarms for the Crp group. A NULL, text or number argument
  /// instead returns GetAlarms from a new AbnormalAlarm.
  /// </summary>
  [SQLiteFunction( Name = "GetCrpAlarmFun" , Arguments = 1 , FuncType = FunctionType.Scalar )]
    class GetCrpAlarmFun : SQLiteFunction
    {
        public override object Invoke( object[] args ) {
            if( args != null && args.Length > 0 && args[0] is byte[] ) {
                var temp = args[ 0 ] as byte[];

                return AbnormalAlarm.GetAlarms( temp , Group.Crp );
            }
            return new AbnormalAlarm().GetAlarms();
        }

    }

    /// <summary>
    /// Same as GetCrpAlarmFun, but a blob is converted for the BloodRoutine group.
    /// </summary>
    [SQLiteFunction( Name = "GetBloodRoutineAlarmFun" , Arguments = 1 , FuncType = FunctionType.Scalar )]
    class GetBloodRoutineAlarmFun : SQLiteFunction
    {
        public override object Invoke( object[] args ) {
            if( args != null && args.Length > 0 && args[ 0 ] is byte[] ) {
                var temp = args[ 0 ] as byte[];

                return AbnormalAlarm.GetAlarms( temp , Group.BloodRoutine );
            }
            return new AbnormalAlarm().GetAlarms();
        }

    }

  /// <summary>
  /// Maps the instrument type code in the first argument to a series value. XT_1800i returns the
  /// second argument unchanged, MS18_4 gives BC_30s and MS21_6 gives BC_60s_CRP. Any other number,
  /// an unparsable first argument or fewer than two arguments gives XP_300.
  /// </summary>
  [SQLiteFunction( Name = "GetInstrumentFun" , Arguments = 2 , FuncType = FunctionType.Scalar )]
    class GetInstrumentFun : SQLiteFunction
    {
        public override object Invoke( object[] args ) {
            if( args != null && args.Length > 1 ) {
                int iBackwardInstrumentType = 0;
                if( int.TryParse( args[ 0 ].ToString() , out iBackwardInstrumentType ) ) {
                    if( iBackwardInstrumentType == ( int ) BackwardInstrumentType.XT_1800i ) {
                        return args[ 1 ];
                    } else if (iBackwardInstrumentType == (int) BackwardInstrumentType.MS18_4)
                    {
                        return (int) InstrumentSeriesType.BC_30s;
                    }
                    else if (iBackwardInstrumentType == (int)BackwardInstrumentType.MS21_6)
                    {
                        return (int)InstrumentSeriesType.BC_60s_CRP;
                    }
                    else
                    {
                        return (int)InstrumentSeriesType.XP_300;
                    }
                }
            }
            return (int)InstrumentSeriesType.XP_300;
        }

    }

    /// <summary>
    /// A blob is read as Int32 flags, passed through CorrectQFlags and converted back to bytes for
    /// SQL. Any non-blob argument returns null, which SQL sees as NULL.
    /// </summary>
    [SQLiteFunction( Name = "GetQflagsAlarmsFun" , Arguments = 1 , FuncType = FunctionType.Scalar )]
    class GetQflagsAlarmsFun : SQLiteFunction
    {
        public override object Invoke( object[] args ) {
            if( args != null && args.Length > 0 && args[ 0 ] is byte[] ) {
                var temp = args[ 0 ] as byte[];

                var qflag = AbnormalAlarm.ByteToInt32( temp );
                NativeDataTransConverter.CorrectQFlags( qflag );
                return AbnormalAlarm.Int32ToByte( qflag );
            }
            return null;
        }

    }

  /// <summary>
  /// Any non-NULL argument is turned to text and passed to Licence.MakeCryptString; a NULL or
  /// missing argument yields null.
  /// </summary>
  [SQLiteFunction( Name = "GetCertificate" , Arguments = 1 , FuncType = FunctionType.Scalar )]
    class GetCertificate : SQLiteFunction
    {
        public override object Invoke( object[] args ) {
            if( args != null && args.Length > 0 && !( args[ 0 ] is DBNull ) ) {
                return Licence.MakeCryptString( args[ 0 ].ToString() );
            }
            return null;
        }

    }


    /// <summary>
    /// DataBase料版本Base
    /// </summary>
    public class DBVersion
    {
        protected int version;
        protected DateTime modifyDate = DateTime.MinValue;

        public DBVersion( int srcVersion , DateTime srcModifyDate ) {
            version = srcVersion;
            modifyDate = srcModifyDate;
        }

        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { modifyDate = value; }
        }

        /// <summary>
        /// The range is half-open. For example, with version 5, the range 3 to 5 gives false and
        /// the range 5 to 6 gives true, so a step whose end equals the current version is not run
        /// again.
        /// </summary>
        public bool NeedExecuteUpgradeAction( int beginVersion , int endVersion ) {
            //begin version <= current version < end version.
            return this.version >= beginVersion && this.version < endVersion;
        }

        /// <summary>
        /// Only the number is shown; the modify date is left out.
        /// </summary>
        public override string ToString() {
            return version.ToString();
        }
    }

    /// <summary>
    /// 数据版本
    /// </summary>
    public class DBVersionWithSource : DBVersion
    {
        protected string sourceDB = string.Empty;
        protected string comment = string.Empty;

        /// <summary>
        /// Adds the source database name and a free-text comment to the version number and date
        /// kept by the base class.
        /// </summary>
        public DBVersionWithSource( int srcVersion , DateTime srcModifyDate  , string srcSourceDB , string srcComment)
            :base(srcVersion , srcModifyDate ) {
            this.sourceDB = srcSourceDB;
            this.comment = srcComment;
        }
        public string SourceDB
        {
            get { return sourceDB; }
            set { sourceDB = value; }
        }
         public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
    }

}
