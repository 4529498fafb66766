/*
 * Upgrades a separate QC SQLite database and holds two small file helpers. If the QC file exists,
 * UpgradeQCDB reads its newest Version row. When migration is requested and that row names "Xpert"
 * as its source, it first attaches the main database and copies the QC tables across in a
 * transaction of its own. It then runs range-gated steps through CheckAndUpgrade in one
 * serializable transaction. Each step that runs appends a Version row and returns the new version,
 * and that version becomes the input to the next range check.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Data.Common;


namespace Quavito.Hematology.Xpert.UpdateDB
{   
    public static partial class Program {
        /// <summary>
        /// Returns true both after a move and when the source file does not exist. Only the four
        /// caught exception types are logged and turned into false; any other exception reaches the
        /// caller.
        /// </summary>
        internal static bool MoveFile( string oldpath , string newpath ) {
            try {
                if( File.Exists( oldpath ) ) {
                    File.Move( oldpath , newpath );
                }
                return true;
            } catch( IOException err ) {
                GenericLogger<ExceptionLogger>.RecordInfo( err );
                return false;
            } catch( ArgumentException err ) {
                GenericLogger<ExceptionLogger>.RecordInfo( err );
                return false;
            } catch( UnauthorizedAccessException err ) {
                GenericLogger<ExceptionLogger>.RecordInfo( err );
                return false;
            } catch( NotSupportedException err ) {
                GenericLogger<ExceptionLogger>.RecordInfo( err );
                return false;
            }
        }

        /// <summary>
        /// Decompresses the rule file into a GUID-named .xml file in the application base directory
        /// and reads its StartNodeID. A missing node is treated as an empty start node. The result
        /// is true when the start node is not an auto-audit node.
        /// </summary>
        internal static bool UseReexamRulesOnly( string rulePath , string xmlname ) {
            try {
                var tempDir = new ZipCompression();
                var dirName = Path.Combine( AppDomain.CurrentDomain.BaseDirectory , GuidCreator.NewGuid().ToString() ) + ".xml";
                tempDir.DecompressFile( rulePath , dirName );
                var doc = new XmlDocument();
                doc.Load( dirName );
                var node = doc.SelectSingleNode( "/CstmRoot/RuleRouteGraph/StartNodeID" );
                // An absent node yields string.Empty, which is passed to IsAutoAudit unchanged.
                var strStartNode = node == null ? string.Empty : node.InnerText;
                var isAutoAuditStartNode = BloodRoutineGraphConsts.IsAutoAudit( strStartNode );
                File.Delete( dirName );
                return !isAutoAuditStartNode;
            } catch( Exception err ) {
                GenericLogger<ExceptionLogger>.RecordInfo( err );
                // Critical exceptions are rethrown. Any other failure counts as true, the same
                // answer as a graph whose start node is not auto-audit.
                if( ExceptionHelper.IsCritialException( err ) ) {
                    throw;
                }

                return true;
            }
        }

        #region upgrade
        //升级 QCDB
        static void CheckAndUpgradeQCDB( string mainDBPath , string qcDBPath , string password , bool tryMigratingFromSource ) {
            // A missing QC file is logged and the method returns without raising an error.
            if( File.Exists( qcDBPath ) == false ) {
                //qc已经迁移Main
                GenericLogger<TraceLogger>.RecordInfo( "QC DB not exists! {0}." , qcDBPath );
                return;
            }
            UpgradeQCDB( mainDBPath , qcDBPath , password , tryMigratingFromSource );

        }

        static void UpgradeQCDB( string mainDBPath , string qcDBPath , string password , bool tryMigratingFromSource ) {
            var qcConnectString = BuildConnectString( qcDBPath , password );
            var upgradeTime = DateTimeHelper.Now;

            var opt = new DBOperation( qcConnectString );
            DbTransaction trans = null;

            using( var qcconnection = DataAccess.CreateConn( qcConnectString ) ) {
                try {
                    qcconnection.Open();

                    var versionWithSource = ReadLastestVersionWithSource( opt , null );
                    // The string comparison is exact, so a source value of "xpert" or " Xpert"
                    // does not trigger migration.
                    var migratingFromSource = tryMigratingFromSource && versionWithSource.SourceDB == "Xpert";

                    var currentVersion = new DBVersionWithSource( -1 , DateTimeHelper.Now , String.Empty , string.Empty );
                    if( migratingFromSource ) {
                        // The migration commits its own transaction before the one below begins. A
                        // later failure in this method therefore leaves the copied rows and their
                        // version row in place.
                        currentVersion = MigrateQcDataUpgrade( opt , qcconnection , mainDBPath , password , versionWithSource );
                    } else {
                        currentVersion = ReadLastestVersionWithSource( opt , null );
                    }

                    // Both steps below share this transaction, so their schema changes and version
                    // rows commit or roll back together.
                    trans = qcconnection.BeginTransaction( IsolationLevel.Serializable );
                    //version >= 10775 and version < 10776 
                    currentVersion = CheckAndUpgrade( upgradeTime , currentVersion , 10775 , 10776 , opt , trans ,
                        ( o , t ) => {

                        } );

                    //version >= 10776 and version < 13485 
                    currentVersion = CheckAndUpgrade( upgradeTime , currentVersion , 10776 , 13485 , opt , trans ,
                        ( o , t ) => {
                            // Its returned version is not used here. CheckAndUpgrade writes the
                            // Version row itself.
                            UpdatQCToVersion13485( o , t );
                        } );

                    trans.Commit();
                    GenericLogger<TraceLogger>.RecordInfo( "UpgradeQCDB:finished, version upgrade from {0} to {1}." , versionWithSource , currentVersion );
                } catch( Exception err ) {
                    GenericLogger<ExceptionLogger>.RecordInfo( err );
                    // trans is still null if the failure happened before BeginTransaction.
                    CheckAndRollback( trans );
                    throw;
                }
            }
        }


        /// <summary>
        /// Attaches the main database under the alias SRC and copies the QC tables into this
        /// connection's database. It records the new version through a no-op step gated by 13484
        /// and 13485, then commits and returns that version.
        /// </summary>
        static DBVersionWithSource MigrateQcDataUpgrade( DBOperation opt , DbConnection qcconnection , string mainDBPath , string password , DBVersionWithSource currentVersion ) {
            const string attachAlias = "SRC";
            var upgradeTime = DateTimeHelper.Now;
            DbTransaction trans = null;
            var newVersion = new DBVersionWithSource( -1 , DateTimeHelper.Now , String.Empty , String.Empty );
            using( var cmd = qcconnection.CreateCommand() ) {
                try {
                    // Quotes inside the path or key are doubled so each stays inside its SQL
                    // literal; for example O'Neil becomes O''Neil.
                    cmd.CommandText = String.Format( "attach database '{0}' as '{1}' key '{2}';" , EscapeSqlLiteral( mainDBPath ) , attachAlias , EscapeSqlLiteral( password ) );
                    cmd.ExecuteNonQuery();
                    GenericLogger<TraceLogger>.RecordInfo( "UpdateQCToVersion10776: Attach database {0} finish." , attachAlias );
                    //copy data 
                    trans = qcconnection.BeginTransaction( IsolationLevel.Serializable );
                    GenericLogger<TraceLogger>.RecordInfo( "Current version {0}, migrating from {1}, {2}." , currentVersion.Version , currentVersion.SourceDB , currentVersion.Comment );
                    MigrateQcData( opt , trans , attachAlias );

                    //set new version
                    newVersion = CheckAndUpgrade( upgradeTime , currentVersion , 13484 , 13485 , opt , trans ,
                        ( o , t ) => {
                            //no process;
                        } );

                    trans.Commit();
                    // The finally block still detaches SRC before this value reaches the caller.
                    return newVersion;
                } catch( Exception err ) {
                    GenericLogger<ExceptionLogger>.RecordInfo( err );
                    CheckAndRollback( trans );
                    throw;
                } finally {
                    // This runs after Commit on success, or after CheckAndRollback on failure, so
                    // it follows the end of the transaction on both paths.
                    cmd.CommandText = String.Format( "detach database '{0}'" , attachAlias );
                    cmd.ExecuteNonQuery();
                    GenericLogger<TraceLogger>.RecordInfo( "UpdateQCToVersion10776: Detach database {0} finish." , attachAlias );
                }
            }
        }

        static string EscapeSqlLiteral( string value ) {
            // A null value stays null and is not turned into an empty string.
            return value == null ? null : value.Replace( "'" , "''" );
        }

        static void MigrateQcData( DBOperation opt , DbTransaction trans , string attachAlias ) {
            // Each name is spliced into SQL as written, so every table must exist under the same
            // name in both databases.
            var tables = new[] { "LJQCBatch" , 
                                 "LJQCBatchChannel" , 
                                 "LJQCBatchChannelLimit" , 
                                 "LJQCBatchChannelMonthlyLimit" , 
                                 "LJQCBatchChannelOutOfControlConclusion" , 
                                 "LJQCBatchChannelPredefineValue" , 
                                 "LJQCBatchChannelRefLimit" , 
                                 "LJQCBatchPoint" , 
                                 "LJQCBatchTest" , 
                                 "LJQCBatchTestResults" , 
                                 "XBQCBatch" , 
                                 "XBQCBatchChannel" , 
                                 "XBQCBatchChannelRefLimit" , 
                                 "XBQCBatchConditions" , 
                                 "XBQCBatchPoint" , 
                                 "XBQCBatchPointFinalResult" , 
                                 "XBQCBatchTest" , 
                                 "XBQCBatchTestResults", 
                               };
            foreach( var t in tables ) {
                // For example this gives "INSERT INTO LJQCBatch SELECT * FROM SRC.LJQCBatch".
                // SELECT * matches columns by position, so both tables need the same column count
                // and order. A duplicate key fails the insert and rolls back the whole migration.
                var cmd = string.Format( "INSERT INTO {0} SELECT * FROM {1}.{0}" , t , attachAlias );
                opt.ExecuteCommand( cmd , CommandType.Text , trans );
            }
        }

        static DBVersionWithSource CheckAndUpgrade( DateTime upgradeTime , DBVersionWithSource currentVersion , int beginVersion , int endVersion , DBOperation opt , DbTransaction trans , Action<DBOperation , DbTransaction> action ) {
            // When no upgrade is needed, the same version object is returned and nothing is
            // written.
            var isNeedUpgrade = currentVersion.NeedExecuteUpgradeAction( beginVersion , endVersion );
            if( isNeedUpgrade == false ) {
                return currentVersion;
            }
            action.Invoke( opt , trans );
            // For example, with a current version of 10776 and a range of 10776 to 13485, the
            // action runs and a row for 13485 is appended. That row carries upgradeTime and has an
            // empty SourceDB and Comment.
            var newVersion = new DBVersionWithSource( endVersion , upgradeTime , string.Empty , string.Empty );
            AddVersion( opt , trans , newVersion );
            return newVersion;
        }


        /// <summary>
        /// Only these five exact types are mapped. Nullable forms such as int? do not match and
        /// throw.
        /// </summary>
        static DbType ClrTypeToDbType( Type clrtype ) {
            if( clrtype == typeof( string ) ) {
                return DbType.String;
            }
            if( clrtype == typeof( int ) ) {
                return DbType.Int32;
            }
            if( clrtype == typeof( DateTime ) ) {
                return DbType.DateTime;
            }
            if( clrtype == typeof( double ) ) {
                return DbType.Double;
            }
            if( clrtype == typeof( bool ) ) {
                return DbType.Boolean;
            }
            throw new InvalidOperationException( "unsupported type." );
        }

        static DBVersionWithSource ReadLastestVersionWithSource( DBOperation opt , DbTransaction trans ) {
            // The row with the highest DataBaseVersion is the current version.
            var dbTable = opt.Query( "SELECT * FROM [Version] ORDER BY [DataBaseVersion] DESC LIMIT 1" , trans );
            var dataRowCollection = dbTable == null ? null : dbTable.Rows;
            // The method returns null when the query returns no table or no rows.
            var dataRow = dataRowCollection == null || dataRowCollection.Count <= 0 ? null : dataRowCollection[ 0 ];
            // The casts unbox, so the columns must hold Int32 and DateTime values. A DBNull in
            // SourceDB or Comment becomes an empty string through ToString.
            return dataRow == null ? null : new DBVersionWithSource( ( int ) dataRow[ "DataBaseVersion" ] , (DateTime) dataRow[ "ModifyDate" ] , dataRow[ "SourceDB" ].ToString() , dataRow[ "Comment" ].ToString() );
        }

        static void AddVersion( DBOperation opt , DbTransaction trans , DBVersionWithSource version ) {
            var col = CollectionAdditory.CreateDictionary<string , DbParameter>(
                "DataBaseVersion" , DataAccess.CreateParameter( "@DataBaseVersion" , DbType.Int32 , version.Version ) ,
                "ModifyDate" , DataAccess.CreateParameter( "@ModifyDate" , DbType.DateTime , version.ModifyDate ) ,
                "SourceDB" , DataAccess.CreateParameter( "@SourceDB" , DbType.String , version.SourceDB ) ,
                "Comment" , DataAccess.CreateParameter( "@Comment" , DbType.String , version.Comment ) );

            // Each call appends a row and never changes an existing one.
            opt.Insert( col , "Version" , trans );
        }

        static DBVersionWithSource UpdatQCToVersion13485( DBOperation opt , DbTransaction trans ) {
            var newversionnum = 13485;
            var upgradetime = DateTimeHelper.Now;

            //增加字段
            opt.ExecuteCommand( "ALTER TABLE [LJQCBatch] ADD [InstrumentQCChannelType] int NOT NULL DEFAULT 1" , CommandType.Text , trans );
            //设置字段“InstrumentQCChannelType”的默认值
            var command = string.Format( "update LJQCBatch set InstrumentQCChannelType = {0} where AnalyzeMode = ''" , ( int ) InstrumentQCChannelType.BloodRoutine );
            opt.ExecuteCommand( command , CommandType.Text , trans );
            // Rows whose AnalyzeMode is neither '' nor 'CRP' keep the default of 1.
            command = string.Format( "update LJQCBatch set InstrumentQCChannelType = {0} where AnalyzeMode = 'CRP'" , ( int ) InstrumentQCChannelType.CRP );
            opt.ExecuteCommand( command , CommandType.Text , trans );

            var newVersion = new DBVersionWithSource( newversionnum , upgradetime , string.Empty , string.Empty );
            return newVersion;
        }

        #endregion
    }
}
