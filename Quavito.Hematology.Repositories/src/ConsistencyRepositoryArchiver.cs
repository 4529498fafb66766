/*
 * Archives the samples of a consistency group that are older than a cutoff time into that group's
 * own directory under the backup path, and then removes them from the current database. Archive
 * runs the steps in order: it rebuilds the group directory, copies in the empty template database,
 * copies sample, test and parameter rows through an attached SQLite database, moves the matching
 * graph files, adds the group record to the archive, and deletes the archived samples from the
 * live repositories. One shared instance keeps the paths set by Init. It also keeps an LRU cache
 * from group location to ConsistencyArchive, which GetRepository fills on demand. Init must run
 * before any other member is used.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.DataBaseService;

namespace Quavito.Hematology.Repositories
{
	/// <summary>
	/// Because the constructor is private and the only instance is static, all outside callers
	/// share one set of paths and one cache, so a call to Init affects every user.
	/// </summary>
	public class ConsistencyRepositoryArchiver : IConsistencyRepositoryArchiver
	{

		#region 常量字段

		/// <summary>
		/// 存放归档一致性数据库文件的目录名
		/// </summary>
		/// <remarks>
		/// 当前路径（backup\User）
		/// |---ConsisitencyArchives
		///		|---1_CBC
		///			|---dat
		///				XpertConsistency.db
		///				|---Graph
		///			|---cache
		///				|---Graph
		///		|---1_DiffDisp
		///			|---dat
		///				XpertConsistency.db
		///				|---Graph
		///			|---cache
		///				|---Graph
		///		
		/// </remarks>
		private const string archiveDirName = "ConsisitencyArchives";

		/// <summary>
		/// 用于创建归档一致性数据库文件的数据库文件名
		/// </summary>
		private const string consistencyEmptyDBFile = "XpertConsistencyEmpty.db";

		/// <summary>
		/// 归档一致性数据库文件的名称
		/// </summary>
		private const string consistencyDBFile = "XpertConsistency.db";

		#endregion

		#region 字段

		/// <summary>
		/// 缓存ConsistencyGroupLoaction -> ConsistencyArchive
		/// </summary>
		private IRepsCache locationCache;

		/// <summary>
		/// 当前数据库
		/// </summary>
		private string curDataPath = String.Empty;

		/// <summary>
		/// 当前数据库曲线图目录
		/// </summary>
		private string curGraphPath = String.Empty;

		/// <summary>
		/// 备份路径，目录名约定为“…\backup\[User]\”
		/// </summary>
		private string backDataPath = String.Empty;

		/// <summary>
		/// 归档目录，目录名约定为“…\backup\[User]\ConsisitencyArchives”
		/// </summary>
		private string archiveDataPath = String.Empty;

		/// <summary>
		/// 连接数据库的密码
		/// </summary>
		private string password = "<ENCRYPTED_DB_PASSWORD>";

		/// <summary>
		/// 归档后压缩曲线图后缀名
		/// </summary>
		private readonly string zipExtName = ".dat.zip";

		#endregion

		#region 事件定义

		/// <summary>
		/// 当归档完一个一致性组后会触发的事件
		/// </summary>
		public event EventHandler<EventArgs> ArchiveFinished;
		#endregion

		#region 静态属性访问器

		/// <summary>
		/// 获得当前应用程序域的唯一归档数据库管理对象
		/// </summary>
		public static ConsistencyRepositoryArchiver Instance
		{
			get
			{
				return instance;
			}
		}
		#endregion

		#region 构造函数，私有的，用于单实例设计

		/// <summary>
		/// The instance is created when the class is first used, but its paths stay empty and
		/// locationCache stays null until Init is called.
		/// </summary>
		private static ConsistencyRepositoryArchiver instance = new ConsistencyRepositoryArchiver();

		/// <summary>
		/// 缓存的归档组最大数量
		/// </summary>
		private static int maxArchiveGroupCount = 20;

		private ConsistencyRepositoryArchiver()
		{
		}

		#endregion

		#region 公共方法

		/// <summary>
		/// 初始化归档数据库的目录
		/// </summary>
		/// <param name="srcCurDataPath">当前数据库所在目录</param>
		/// <param name="srcBackDataPath">备份目录</param>
		public void Init(string srcCurDataPath, string srcBackDataPath)
		{
			this.curDataPath = srcCurDataPath;
			// The current database keeps its graph files under <curDataPath>\dat\Graph in one
			// folder per day, and GetGraphFileFullPath builds source paths from here.
			this.curGraphPath = Path.Combine(curDataPath, @"dat\Graph");
			this.backDataPath = srcBackDataPath;
			// Each archived group gets a <GroupIdentify>_<GroupName> subdirectory here, and
			// GetAllGroupLocation parses those directory names back into locations.
			this.archiveDataPath = Path.Combine(srcBackDataPath, archiveDirName);
			// Both LruCache arguments come from maxArchiveGroupCount, and calling Init again
			// replaces the cache along with any archives it held.
			this.locationCache = new LruCache(maxArchiveGroupCount, maxArchiveGroupCount);
		}

		/// <summary>
		/// 根据一致性组位置信息进行归档操作
		/// </summary>
		/// <param name="groupLocation">一致性组的位置信息</param>
		/// <param name="endDateTime">归档的样本结束时间</param>
		/// <returns>如果归档成功返回true，否则返回false</returns>
		public bool Archive(ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
		{
			#region 初始化归档数据库所在目录及文件名

			// 当前数据库规则下，归档目录命名规则为：
			// <归档存放数据库的主目录>\<GroupKey>_<GroupName>
			string archiveDirFullPath = GetArchivePath(groupLocation);

			// 如果存在则先删除，为了保证归档的一致性问题，不要求重用其原先存储的文件
			try
			{
				// An existing directory for the same group is removed so the new archive holds
				// only this run's data; if that fails without a critical exception, the error is
				// logged and the method carries on.
				if (Directory.Exists(archiveDirFullPath))
				{
					Directory.Delete(archiveDirFullPath, true);
				}
				FileSystemOperator.CreateDir(archiveDirFullPath, true);
			}
			catch (Exception exp)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(exp);
				if (ExceptionHelper.IsCritialException(exp))
				{
					throw;
				}
			}

			// 归档数据库名称固定为“XpertConsistency.db”
			string archiveDBFileFullPath = Path.Combine(archiveDirFullPath, consistencyDBFile);
			try
			{
				// 为归档目录创建目标数据库文件
				string srcEmptyFileFullPath = Path.Combine(backDataPath, consistencyEmptyDBFile);
				// The template overwrites any leftover file, and the copy steps insert into its
				// tables, so a failure here ends the archive with false.
				File.Copy(srcEmptyFileFullPath, archiveDBFileFullPath, true);
			}
			catch (Exception exc)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(exc);
				if (ExceptionHelper.IsCritialException(exc))
				{
					throw;
				}
				return false;
			}
			#endregion

			// 拷贝数据库文件
			if (!CopyArchiveSample2ArchiveDB(groupLocation, endDateTime))
			{
				// At this point the directory and template file remain, and nothing has yet been
				// removed from the current database.
				return false;
			}

			// 移动曲线图文件
			if (!MoveGraphFile2ArchiveDir(groupLocation, endDateTime))
			{
				return false;
			}

			#region 将归档的记录更新到缓存FullLocationCache当中去

			// Builds a ConsistencyArchive for the new file directly; the same object is placed in
			// the cache below.
			ConsistencyArchive archive = GetConsistencyArchive(groupLocation);
			IConsistencyGroupRepository groupsRepo = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(
				typeof(IConsistencyGroup));
			// The group record is read from the current database before CleanArchivedSamples
			// removes the archived samples from it.
			IConsistencyGroup group = groupsRepo.Query(groupLocation.GroupIdentify);
			if (group == null)
			{
				return false;
			}
			// Adding the group and cleaning happen only after the row copy has succeeded, so
			// samples leave the current database only after their rows exist in the archive file.
			archive.GroupRepository.Add(group);

			#endregion

			// 删除已归档的数据
			CleanArchivedSamples(groupLocation, endDateTime);

			// Caching the archive under this location lets GetRepository return it without
			// building new repositories.
			locationCache.AddObject(groupLocation, archive);

			// 触发归档事件，用于通知上一级
			DelegateHelper.RaiseEvent<EventArgs>(ArchiveFinished, this, new EventArgs());
			return true;
		}

		/// <summary>
		/// 从当前数据库中删除样本数据
		/// </summary>
		/// <param name="groupLocation"></param>
		/// <param name="endDateTime">归档的样本结束时间</param>
		/// <returns></returns>
		internal bool CleanArchivedSamples(ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
		{
			// Archive calls this method only after it has confirmed that the group exists.
			IConsistencyGroupRepository groupsRepo = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(
				typeof(IConsistencyGroup));
			IConsistencySampleRepository samplesRepo = (IConsistencySampleRepository)RepositoryFactory.GetRepository(
				typeof(IConsistencySample));
			IConsistencyGroup group = groupsRepo.Query(groupLocation.GroupIdentify);

			List<string> samplesToDelete = new List<string>();
			List<ConsistencyGroupRelatedSample> deletedSamples = new List<ConsistencyGroupRelatedSample>();
			foreach (ConsistencyGroupRelatedSample relatedSample in group.GroupRelatedSamples)
			{
				IConsistencySample sample = samplesRepo.Query(relatedSample.SampleIdentifier);
				// The test uses a strict less-than, the same as the SQL copy, so a sample created
				// exactly at endDateTime stays in the current database.
				if (sample.CreateTime < endDateTime)
				{
					samplesToDelete.Add(sample.SampleIdentifier);
					deletedSamples.Add(relatedSample);
				}
			}
			// Identifiers go to DeleteSamples and the link objects go to RemoveRelatedSamples, so
			// both the sample rows and the group's references to them are removed; Update then
			// writes the shortened group back.
			samplesRepo.DeleteSamples(samplesToDelete);
			group.RemoveRelatedSamples(deletedSamples);
			groupsRepo.Update(group, ConsistencyOperateType.Default);
			
			// The method returns true in every case, so failures show up only as exceptions.
			return true;
		}

		/// <summary>
		/// 删除归档数据库
		/// </summary>
		/// <param name="groupLocation">归档数据库的位置信息</param>
		/// <returns>删除处理完成后返回true</returns>
		public bool DeleteRepository(ConsistencyGroupLoaction groupLocation)
		{
			// 位置规则下，归档目录命名规则为：
			// <归档存放数据库的主目录>\<GroupKey>_<GroupName>

			string dbDirectory = groupLocation.GroupIdentify + "_" + groupLocation.GroupName;
			// Uses the same directory rule as GetArchivePath, and any cached archive for this
			// location is left in locationCache.
			string dbFullPath = Path.Combine(archiveDataPath, dbDirectory);
			try
			{
				if (Directory.Exists(dbFullPath))
				{
					Directory.Delete(dbFullPath, true);
				}
			}
			catch (Exception compoundException)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(compoundException);
				if (ExceptionHelper.IsCritialException(compoundException))
				{
					throw;
				}
			}
			// Returns true even when a non-critical delete error was logged.
			return true;
		}

		/// <summary>
		/// 根据归档数据库路径获得归档数据库对象
		/// </summary>
		/// <param name="groupLocation">组编号和时间数组</param>
		/// <returns>归档数据库对象</returns>
		public ConsistencyArchive GetRepository(ConsistencyGroupLoaction groupLocation)
		{
			// LRU算法，查询缓存，有就取出，没有就创建
			ConsistencyArchive archive = (ConsistencyArchive)locationCache.GetObject(
				groupLocation,
				new BuildObjectHandler(GetConsistencyArchive));

			// On a cache miss, the cache calls GetConsistencyArchive with groupLocation as its id
			// argument.
			return archive;
		}

		/// <summary>
		/// 获得归档的所有组位置信息
		/// </summary>
		/// <returns>归档的所有一致性组信息</returns>
		public List<ConsistencyGroupLoaction> GetAllGroupLocation()
		{
			List<ConsistencyGroupLoaction> result = new List<ConsistencyGroupLoaction>();
			DirectoryInfo archiveInfo = new DirectoryInfo(archiveDataPath);
			if (!archiveInfo.Exists)
			{
				// When the archive directory does not exist, nothing has been archived yet, so an
				// empty list is returned.
				return result;
			}
			DirectoryInfo[] archiveGroupInfos = archiveInfo.GetDirectories();
			foreach (DirectoryInfo groupDirInfo in archiveGroupInfos)
			{
				ConsistencyGroupLoaction loaction = new ConsistencyGroupLoaction();
				string groupAndName = groupDirInfo.Name;
				// The name is split at the first '_': "1_CBC" gives GroupIdentify "1" and
				// GroupName "CBC", while "1_Diff_Disp" keeps "Diff_Disp" as the name. A directory
				// name without '_' makes Substring(0, -1) throw.
				loaction.GroupIdentify = groupAndName.Substring(0, groupAndName.IndexOf('_'));
				loaction.GroupName = groupAndName.Substring(groupAndName.IndexOf('_') + 1);
				loaction.RepositoryName = loaction.GroupName;
				result.Add(loaction);
			}
			return result;
		}
		#endregion

		#region 内部逻辑（受保护的+私有的）

		/// <summary>
		/// 新建一个一致性组归档数据库结构对象
		/// </summary>
		/// <param name="id">一致性位置信息</param>
		/// <returns>一致性组归档数据库结构对象</returns>
		private ConsistencyArchive GetConsistencyArchive(object id)
		{
			// The cast is needed because the cache's BuildObjectHandler passes the key as object.
			ConsistencyGroupLoaction groupLocation = (ConsistencyGroupLoaction)id;

			string dbDirectory = groupLocation.GroupIdentify + "_" + groupLocation.GroupName;
			string dbFullPath = Path.Combine(archiveDataPath, dbDirectory);
			string dbFileFullPath = Path.Combine(dbFullPath, consistencyDBFile);
			// The dat and cache folders are the parents of the dat\Graph and cache\Graph folders
			// that MoveGraphFile2ArchiveDir creates.
			string graphDirName = Path.Combine(dbFullPath, "dat");
			string graphCacheDirName = Path.Combine(dbFullPath, "cache");
			ConsistencyArchive archive = new ConsistencyArchive();

			// 连接存储
			string connStr = DataAccess.CreateConnStr(
				dbFileFullPath, password, true, DataBaseService.SynchronizationModes.Off);

			// 组存储
			archive.GroupRepository = new ConsistencyGroupRepository(
				20, connStr, graphDirName);

			// 样本存储
			archive.SampleRepository = new ConsistencySampleRepository(
				20, connStr, graphDirName, graphCacheDirName);

			return archive;
		}

		/// <summary>
		/// 将数据库文件当中的检测数据拷贝到归档数据库文件对应的数据表当中
		/// </summary>
		/// <param name="groupLocation">一致性组位置</param>
		/// <param name="endDateTime">归档结束时间</param>
		/// <returns>执行成功返回true，否则返回false</returns>
		/// <remarks>
		/// <para>
		/// 当两个数据库都关闭的情况下，使用ADO.NET SQLite对数据库数据进行拷贝
		/// SQLiteConnection1.Open()
		/// “attach database ‘C:\\1.db’ as db1;”
		/// “insert into db1.SelfTest select * from SelfTest”
		/// SQLiteConnection1.Close()
		/// 
		/// “attach database ‘C:\\1.db’ as db1;”
		/// “create table SelfTest as select * from db1.SelfTest”
		/// “detach database db1”
		/// </para>
		/// </remarks>
		private bool CopyArchiveSample2ArchiveDB(ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
		{
			// Recomputes the directory that Archive prepared, where the template database file
			// must already be in place.
			string archiveDirFullPath = GetArchivePath(groupLocation);
			string archiveDBFileFullPath = Path.Combine(archiveDirFullPath, consistencyDBFile);
			// The elapsed time is logged in the finally block whether the copy succeeds or fails.
			Stopwatch sw = new Stopwatch();
			try
			{
				// 开始计时
				sw.Start();

				// 当前一致性数据库连接字符串
				string curDbConnStr = string.Format(@"Data Source={0};Password={1};synchronous=Normal",
					Path.Combine(curDataPath, "XpertConsistency"),
					StringCryph.DecryptW(password));

				// 构造旧数据库对象
				using (SQLiteConnection curDbConn = new SQLiteConnection(curDbConnStr))
				{
					// 打开数据库
					curDbConn.Open();

					// 表名称
					List<string> tableNames = new List<string>()
                    {
                        "ConsistencySample",
                        "ConsistencyTest",
                        "ConsistencyParamObject",
                    };

					// 数据拷贝SQL
					List<string> sqls = new List<string>()
                    {
                        @"INSERT INTO BDB.ConsistencySample SELECT * FROM ConsistencySample " +
                            @"WHERE CreateTime < @endTime AND Identifier IN (SELECT SampleIdentifier FROM ConsistencyGroupRelatedSample WHERE GroupKey = @groupKey)",
                        @"INSERT INTO BDB.ConsistencyTest SELECT * FROM ConsistencyTest WHERE SampleKey IN (SELECT Identifier FROM BDB.ConsistencySample)",
                        @"INSERT INTO BDB.ConsistencyParamObject SELECT * FROM ConsistencyParamObject " +
                            "WHERE TestKey IN (select Identifier from BDB.ConsistencySample " +
                            "union select Identifier from BDB.ConsistencyTest)"
                    };

					// 挂载归档数据库文件
					using (SQLiteCommand curDbComm = new SQLiteCommand(@"select name from sqlite_master where type='table' and name not like 'sqlite_%'", curDbConn))
					{
						// Lists the user tables of the current database, and the loop below copies
						// only those that appear in tableNames.
						DataTable dt = new DataTable();
						dt.Load(curDbComm.ExecuteReader());

						// Attaches the archive file as schema BDB, using the decrypted password as
						// its key, so a single connection can run INSERT ... SELECT across both
						// files.
						curDbComm.CommandText = @"attach database @archivePath as BDB key @archiveKey;";
						curDbComm.Parameters.AddWithValue("@archivePath", archiveDBFileFullPath);
						curDbComm.Parameters.AddWithValue("@archiveKey", StringCryph.DecryptW(password));
						curDbComm.ExecuteNonQuery();
						// Clearing here stops the attach parameters from being sent with the copy
						// statements.
						curDbComm.Parameters.Clear();

						// The end time is written as invariant "yyyy-MM-dd HH:mm:ss" text and
						// compared against CreateTime in the sample copy.
						curDbComm.Parameters.AddWithValue("@endTime",
							endDateTime.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
						curDbComm.Parameters.AddWithValue("@groupKey", groupLocation.GroupIdentify);

						// index counts matched tables rather than positions in tableNames, so the
						// n-th matched table from sqlite_master runs sqls[n]. The test and
						// parameter copies select from rows already inserted into BDB, so they
						// depend on the sample copy running first.
						int index = 0;
						foreach (DataRow row in dt.Rows)
						{
							if (row[0] is System.DBNull)
							{
								continue;
							}
							string tableName = (string)row[0];
							if (string.IsNullOrEmpty(tableName) || !tableNames.Contains(tableName))
							{
								continue;
							}

							GenericLogger<TraceLogger>.RecordInfo("ConsistencyRepositoryArchiver.Archive: Begin Copy Data From Table {0}", tableName);
							curDbComm.CommandText = sqls[index];
							curDbComm.ExecuteNonQuery();
							// Once the first statement has run, the parameters are gone; only the
							// sample copy uses @endTime and @groupKey.
							curDbComm.Parameters.Clear();
							index++;
							GenericLogger<TraceLogger>.RecordInfo("ConsistencyRepositoryArchiver.Archive: Finish Copy Data From Table {0}", tableName);
						}
					}

					#region

					// 构造数据库对象
					using (SQLiteConnection archiveDbConn = new SQLiteConnection(string.Format(
						@"Data Source={0};Password={1};",
							archiveDBFileFullPath,
							StringCryph.DecryptW(password))))
					{
						// A second connection opens the archive file directly, while curDbConn
						// stays open so the index definitions can be read from it.
						archiveDbConn.Open();
                        using (SQLiteCommand archiveDbComm = new SQLiteCommand(archiveDbConn))
                        {
                            GenericLogger<TraceLogger>.RecordInfo("ConsistencyRepositoryArchiver.Archive: Begin Create Index");

                            #region 在归档数据库中建立索引
                            // Each non-null CREATE INDEX statement from the current database is
                            // replayed on the archive file after the data copy, so the archive
                            // tables get the same indexes.
                            string sql = @"select sql from sqlite_master where type='index' and name not like 'sqlite_%'";
                            using (SQLiteCommand curDbComm = new SQLiteCommand(sql, curDbConn))
                            {
                                DataTable dt = new DataTable();
                                dt.Load(curDbComm.ExecuteReader());
                                foreach (DataRow row in dt.Rows)
                                {
                                    if (row[0] is System.DBNull)
                                    {
                                        continue;
                                    }
                                    sql = (string)row[0];
                                    if (string.IsNullOrEmpty(sql))
                                    {
                                        continue;
                                    }

                                    archiveDbComm.CommandText = sql;
                                    archiveDbComm.ExecuteNonQuery();
                                }
                            }
                            #endregion

                            GenericLogger<TraceLogger>.RecordInfo("ConsistencyRepositoryArchiver.Archive: Finish Create Index");
                       }
					}
					#endregion
				}
			}
			catch (Exception exc)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(exc);
				if (ExceptionHelper.IsCritialException(exc))
				{
					throw;
				}
				// A non-critical error makes Archive stop before it moves graphs or deletes
				// anything.
				return false;
			}
			finally
			{
				sw.Stop();
				GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyRepositoryArchiver.Archive : Copy Data, sw = {0}.", sw.ElapsedMilliseconds);
			}
			return true;
		}

		/// <summary>
		/// 将一致性组相关的曲线数据文件移动到归档目录中
		/// </summary>
		/// <param name="groupLocation">一致性组信息</param>
		/// <param name="endDateTime">归档结束时间</param>
		/// <returns>成功时返回true，否则返回false</returns>
		private bool MoveGraphFile2ArchiveDir(ConsistencyGroupLoaction groupLocation, DateTime endDateTime)
		{
			Stopwatch sw = new Stopwatch();
			try
			{
				sw.Start();

				string archiveDirFullPath = GetArchivePath(groupLocation);

				// 移动曲线数据文件
				string archiveDatGraphDirPath = Path.Combine(archiveDirFullPath, @"dat\Graph");
				// Creates dat\Graph for the moved files and an empty cache\Graph, giving the
				// layout that GetConsistencyArchive points its repositories at.
				FileSystemOperator.CreateDir(archiveDatGraphDirPath, true);

				// 创建缓存曲线数据目录
				string archiveCacheGraphDirPath = Path.Combine(archiveDirFullPath, @"cache\Graph");
				FileSystemOperator.CreateDir(archiveCacheGraphDirPath, true);

				IConsistencyGroupRepository groupReps = (IConsistencyGroupRepository)RepositoryFactory.GetRepository(
					typeof(IConsistencyGroup));
				IConsistencyGroup group = groupReps.Query(groupLocation.GroupIdentify);
				foreach (ConsistencyGroupRelatedSample relatedSample in group.GroupRelatedSamples)
				{
					// Uses the same cutoff as the row copy, so samples created at or after
					// endDateTime keep their graph files in place.
					if (relatedSample.SampleCreateTime >= endDateTime)
					{
						continue;
					}

					// The day folder is yyyy-MM-dd with zero padding (month 3 gives "03"), the
					// same naming that GetGraphFileFullPath uses on the source side.
					string folderName = string.Format(CultureInfo.InvariantCulture, @"{0:D4}-{1:D2}-{2:D2}",
						relatedSample.SampleCreateTime.Year,
						relatedSample.SampleCreateTime.Month,
						relatedSample.SampleCreateTime.Day);
					string dateGraphDatDirPath = Path.Combine(archiveDatGraphDirPath, folderName);
					if (!Directory.Exists(dateGraphDatDirPath))
					{
						FileSystemOperator.CreateDir(dateGraphDatDirPath, true);
					}
					// 将样本相关检测记录相关的曲线数据文件转移到归档目录下
					foreach (ConsistencyTestSummary testSummary in relatedSample.RelatedTestSummarys)
					{
						// Missing source files are skipped, and a failed move of one file is
						// logged before the loop goes on to the next test.
						string curGraphFilePath = GetGraphFileFullPath(testSummary.TestIdentifier, relatedSample.SampleCreateTime);
						try
						{
							if (File.Exists(curGraphFilePath))
							{
								string graphFileName = testSummary.TestIdentifier + zipExtName;
								File.Move(curGraphFilePath, Path.Combine(dateGraphDatDirPath, graphFileName));
							}
						}
						catch (Exception exp)
						{
							GenericLogger<ExceptionLogger>.RecordInfo(exp);
							if (ExceptionHelper.IsCritialException(exp))
							{
								throw;
							}
						}
					}
				}
			}
			catch (Exception exp)
			{
				// Errors outside a single move are logged as well and the method still returns
				// true, so Archive goes on to cleaning unless a critical exception escapes.
				GenericLogger<ExceptionLogger>.RecordInfo(exp);
				if (ExceptionHelper.IsCritialException(exp))
				{
					throw;
				}
			}
			finally
			{
				sw.Stop();
				GenericLogger<TraceLogger>.RecordInfo(@"ConsistencyRepositoryArchiver.MoveGraphFile2ArchiveDir: sw = {0}ms", sw.ElapsedMilliseconds);
			}
			return true;
		}

		/// <summary>
		/// Builds &lt;curGraphPath&gt;\&lt;yyyy-MM-dd of dt&gt;\&lt;testId&gt;.dat.zip, the
		/// location of a test's graph file in the current database.
		/// </summary>
		private string GetGraphFileFullPath(string testId, DateTime dt)
		{
			string graphFileName = testId + zipExtName;

			string folderName = string.Format(
				CultureInfo.InvariantCulture,
				@"{0:D4}-{1:D2}-{2:D2}", dt.Year, dt.Month, dt.Day);
			string graphfolderPath = Path.Combine(curGraphPath, folderName);
			return Path.Combine(graphfolderPath, graphFileName);
		}

		#endregion

		#region 公共逻辑（用于测试接口）

		/// <summary>
		/// 获得一致性组或者一致性组相关的数据文件的目录
		/// </summary>
		/// <param name="groupLocation">一致性组位置</param>
		/// <returns>数据文件的存放目录</returns>
		internal string GetArchivePath(ConsistencyGroupLoaction groupLocation)
		{
			// DeleteRepository, GetConsistencyArchive and GetAllGroupLocation rely on this same
			// <GroupIdentify>_<GroupName> naming under archiveDataPath.
			string dbDirectory = groupLocation.GroupIdentify + "_" + groupLocation.GroupName;
			string dbFullPath = Path.Combine(archiveDataPath, dbDirectory);
			return dbFullPath;
		}

		#endregion
	}

}
