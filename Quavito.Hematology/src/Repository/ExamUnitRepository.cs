/*
 * Loads and saves exam units together with their IVD devices and their LabXpert record, using the
 * ORM mapping and database services. GetExamUnits lists the ids and passes each one to Query,
 * which hands it to the LRU cache with GetExamUnit as the loader. GetExamUnit opens one read-only
 * handle and shares it with GetIVDs and GetLabXperts, so a unit and its children are read in one
 * operation. Update opens one read-write handle, clears the IVD table, reinserts the unit's
 * devices tagged with its id, then updates the LabXpert row. The private helpers log and rethrow,
 * leaving the public methods to choose between null or false and a rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Quavito.Hematology.CoreDomain;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repository
{
    /// <summary>
    /// 检验单位数据库处理类
    /// </summary>
    public class ExamUnitRepository : IExamUnitRepository
    {
        #region Constants

        /// <summary>
        /// 需要实例化的类的名称
        /// </summary>
        private const string ExamUnitClassFullName = "Quavito.Hematology.CoreDomain.ExamUnit";
        /// <summary>
        /// 需要实例化的类的名称
        /// </summary>
        private const string IVDClassFullName = "Quavito.Hematology.CoreDomain.IVD";
        /// <summary>
        /// 需要实例化的类的名称
        /// </summary>
        private const string LabXpertClassFullName = "Quavito.Hematology.CoreDomain.LabXpert";
        /// <summary>
        /// 标识的属性名及在数据库中的列名
        /// </summary>
        private const string DbIdColumn = "Identify";
        /// <summary>
        /// 相关的ExamUnit的ID的属性名
        /// </summary>
        private const string RelatedExamUnitIdProperty = "ExamUnit.Identify";
        /// <summary>
        /// 相关的ExamUnit的ID在数据库中的列名
        /// </summary>
        private const string RelatedExamUnitIdColumn = "RelatedExamUnitID";

        #endregion

        #region members
        /// <summary>
        /// 缓存对象池
        /// </summary>
        protected IRepsCache bufferPool;

        /// <summary>
        /// 连接字符串
        /// </summary>
        private string conStr = string.Empty;
        #endregion

        #region constructor
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="connstr"> 数据库连接字符串 </param>
        /// <param name="cacheSize"> 缓存大小 </param>
        public ExamUnitRepository(string connstr, int cacheSize)
        {
            // Every later BeginOperating and SingleFind call uses this string, so each public
            // operation opens its own handle from it.
            this.conStr = connstr;
            // Both cache arguments get the same cacheSize. In this class only Query reads the
            // cache.
            this.bufferPool = new LruCache(cacheSize, cacheSize);
        }
        #endregion

        #region 接口实现
        /// <summary>
        /// 当实体对象修改时，将对象持久化到数据库
        /// </summary>
        /// <param name="examUnit"> 需要进行持久化操作的对象 </param>
        /// <returns>如果成功返回true，如果失败返回false。</returns>
        public bool Update(IExamUnit examUnit)
        {
            // A null unit is rejected before any handle is opened, so there is nothing to undo.
            if (examUnit == null)
            {
                throw new ArgumentNullException("examUnit");
            }

            DBOptHandle handle = null;
            bool result = false;
            try
            {
                // One read-write handle is shared by the delete, every insert and the LabXpert
                // update. All of them are finished together at FinishOperated, or passed together
                // to ProcessException.
                handle = DBOptService.BeginOperating(DBOptType.ReadWrite, this.conStr);
                // Existing IVD rows are cleared first, so the loop can insert the unit's current
                // list without stale or duplicate rows. An empty IVDDevice list leaves the table
                // empty.
                this.DeleteIVD(handle);
                foreach (IIVD ivd in examUnit.IVDDevice)
                {
                    // Each row is stamped with examUnit.Identify as its related exam unit id,
                    // which is the value GetIVDs later filters on.
                    this.InsertIVD(handle, ivd, examUnit.Identify);
                }
                // A null LabXpertService makes UpdateLabXpert throw ArgumentNullException, which
                // lands in the catch below like any other failure.
                this.UpdateLabXpert(handle, examUnit.LabXpertService);                
                // Reached only when none of the steps above threw.
                DBOptService.FinishOperated(handle);
                result = true;
                return result;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                // ProcessException gets the handle before the rethrow decision, so both the
                // rethrow path and the false path go through it. The handle is still null if
                // BeginOperating itself threw.
                DBOptService.ProcessException(handle);
                // Exceptions that ExceptionHelper judges critical propagate. Every other failure
                // becomes a false return.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                // result stays false on every exception path, including a rethrow, so the failing
                // unit is logged in each of those cases.
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                            "ExamUnitRepository.Update:fail, ExamUnit is {0}.", examUnit);
                }
            }
        }

        /// <summary>
        /// get IExamUnits
        /// </summary>
        /// <returns>If success return,else return null.</returns>
        public List<IExamUnit> GetExamUnits()
        {
            // An empty table gives an empty list. A null table or any exception gives null, so
            // callers can tell "no units" from "query failed".
            List<IExamUnit> returnValue = new List<IExamUnit>();
            try
            {
                // The ExamUnit mapping of the Identify property supplies the table name for the
                // listing query.
                DBFieldInfo identifyDbInfo = OrmMapService.GetDBfieldInfo(ExamUnitClassFullName, DbIdColumn);
                #region create query sql 'SELECT *  FROM t_exam_unit'
                QuerySentence query = new QuerySentence("*", identifyDbInfo.Table);
                #endregion
                // SingleFind takes the connection string instead of a handle, so this listing runs
                // apart from the handles used to load each unit.
                DataTable dt = DBOptService.SingleFind(this.conStr, query, null);
                if (dt == null)
                {
                    return null;
                }                

                foreach (DataRow row in dt.Rows)
                {
                    // Each id goes through Query instead of being mapped from this row, so the
                    // unit arrives with its IVDs and LabXpert attached. If Query returns null for
                    // an id, that null is added to the list.
                    ExamUnit item = this.Query(row[DbIdColumn]);
                    returnValue.Add(item);
                }

                return returnValue;
            }
            catch (DbException ex)
            {
                // Database errors and all other exceptions are treated the same way: they are
                // logged and reported as null.
                GenericLogger<TraceLogger>.RecordInfo(ex);
                return null;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                return null;
            }
        }        

        #endregion

        #region 私有方法

        /// <summary>
        /// 从数据库中获取检验单位信息
        /// </summary>
        /// <param name="id"> 检验单位标识 </param>
        /// <returns>如果成功返回检验单位对象，如果失败返回null。</returns>
        private ExamUnit Query(object id)
        {
            // GetExamUnit is passed as the loader the cache calls for an id. The cast relies on
            // this class storing only ExamUnit objects in the cache.
            return (ExamUnit)this.bufferPool.GetObject(id, this.GetExamUnit);
        }

        /// <summary>
        /// 从数据库获取一个对象信息
        /// </summary>
        /// <param name="id"> 需获取的对象的标识 </param>
        /// <returns> 如果成功，返回需获取对象的引用；如果失败，返回null </returns>
        private ExamUnit GetExamUnit(object id)
        {
            bool result = false;
            int rows = 0;
            ExamUnit examUnit = null;
            DBOptHandle handle = null;
            try
            {
                #region find examUnit by id
                // This read-only handle is shared with GetIVDs and GetLabXperts, so the unit and
                // its children are read in one operation.
                handle = DBOptService.BeginOperating(DBOptType.ReadOnly, this.conStr);
                // The key is the id's string form. For example, an Identify value of 3 read from a
                // DataRow becomes "3", which serves as both the query value and the new object's
                // identifier.
                string key = id.ToString();
                DBFieldInfo identifyDbInfo = OrmMapService.GetDBfieldInfo(ExamUnitClassFullName, DbIdColumn);
                QuerySentence query = new QuerySentence("*", identifyDbInfo.Table);
                DbParameter[] expressions = new DbParameter[] { query.AddCondition(LogicOptType.And, DBCompareOpt.Equals, identifyDbInfo, key) };
                DataTable dt = DBOptService.Find(handle, query, expressions);
                rows = dt == null ? 0 : dt.Rows.Count;
                // Exactly one row must match. Zero rows (unknown id) and two or more rows
                // (duplicated id) both return null, and the finally block logs the count.
                if (rows != 1)
                {
                    return null;
                }

                examUnit = new ExamUnit(key);
                // The ORM mapping for ExamUnit copies the single row's column values onto the new
                // object.
                OrmMapService.SetObjectValues(typeof(ExamUnit), ExamUnitClassFullName, examUnit, dt.Rows[0]);
                // The children are loaded with the same handle once the unit's own fields are set.
                // Both child queries filter on examUnit.Identify.
                examUnit.IVDDevice = this.GetIVDs(handle, examUnit);
                examUnit.LabXpertService = this.GetLabXperts(handle, examUnit);
                // The handle is finished only after all three reads succeed. An exception from
                // either child loader goes to the catch below instead.
                DBOptService.FinishOperated(handle);
                result = true;
                return result ? examUnit : null;
                #endregion
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                // Exceptions rethrown by GetIVDs and GetLabXperts arrive here. The handle goes to
                // ProcessException, and non-critical exceptions then become a null result.
                DBOptService.ProcessException(handle);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                           "RegionRepository.GetExamUnit:fail, id is {0}, rowcount is {1}.", id, rows);
                }
            }
        }

        /// <summary>
        /// get all ivds 
        /// </summary>
        /// <param name="handle"> database operation handle </param>
        /// <returns>if success, return ivds,else return null </returns>
        private List<IIVD> GetIVDs(DBOptHandle handle, ExamUnit examUnit)
        {
            // When no rows match, the result is an empty list. Only a null table gives null.
            List<IIVD> returnValue = new List<IIVD>();

            try
            {
                #region find ivd by relatexamunitid
                // The IVD mapping of the ExamUnit.Identify relation supplies both the IVD table
                // and the related-id column used in the filter.
                DBFieldInfo relatedIdDbInfo = OrmMapService.GetDBRelationfieldInfo(IVDClassFullName, RelatedExamUnitIdProperty);
                QuerySentence query = new QuerySentence("*", relatedIdDbInfo.Table);
                DbParameter[] expressions = new DbParameter[] { query.AddCondition(LogicOptType.And, DBCompareOpt.Equals, relatedIdDbInfo, examUnit.Identify) };
                DataTable dt = DBOptService.Find(handle, query, expressions);
                if (dt == null)
                {
                    return null;
                }

                foreach (DataRow row in dt.Rows)
                {
                    // Each object is created with the row's Identify column as its id. The
                    // remaining mapped columns are then copied onto it.
                    IVD ivd = new IVD(row[DbIdColumn].ToString());
                    OrmMapService.SetObjectValues(typeof(IVD), IVDClassFullName, ivd, row);
                    returnValue.Add(ivd);
                }

                return returnValue;
                #endregion
            }
            catch (DbException ex)
            {
                // Both catch blocks log and rethrow, leaving ProcessException and the
                // null-or-throw decision to GetExamUnit.
                GenericLogger<TraceLogger>.RecordInfo(ex);
                throw;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the LabXpert row whose related exam unit id equals examUnit.Identify, using the
        /// caller's handle. Only the first matching row is used. A null table gives null, while an
        /// empty table throws when Rows[0] is read, and that exception reaches the caller's catch.
        /// The Identify column is cast straight to string, so a value of any other type throws
        /// InvalidCastException.
        /// </summary>
        private ILabXpert GetLabXperts(DBOptHandle handle, ExamUnit examUnit)
        {
            ILabXpert returnValue = null;

            try
            {
                #region find labXpert by relatexamunitid
                DBFieldInfo relatedIdDbInfo = OrmMapService.GetDBRelationfieldInfo(LabXpertClassFullName, RelatedExamUnitIdProperty);
                QuerySentence query = new QuerySentence("*", relatedIdDbInfo.Table);
                DbParameter[] expressions = new DbParameter[] { query.AddCondition(LogicOptType.And, DBCompareOpt.Equals, relatedIdDbInfo, examUnit.Identify) };
                DataTable dt = DBOptService.Find(handle, query, expressions);
                if (dt == null)
                {
                    return null;
                }

                returnValue = new LabXpert((string)dt.Rows[0][DbIdColumn]);
                OrmMapService.SetObjectValues(typeof(LabXpert), LabXpertClassFullName, returnValue, dt.Rows[0]);
                return returnValue;
                #endregion
            }
            catch (DbException ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                throw;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                throw;
            }
        }

        /// <summary>
        /// delete all ivds
        /// </summary>
        /// <returns></returns>
        private bool DeleteIVD(DBOptHandle handle)
        {
            bool result = false;
            try
            {
                #region delete sql "DELETE FROM t_ivd"
                DBFieldInfo relatedIdDbInfo = OrmMapService.GetDBRelationfieldInfo(IVDClassFullName, RelatedExamUnitIdProperty);
                // The delete gets an empty QuerySentence and no parameters, so it is not limited
                // to one exam unit. The relation mapping is used here only to find the IVD table
                // name.
                DBOptService.Delete(handle, new QuerySentence(), relatedIdDbInfo.Table, new DbParameter[0]);
                result = true;
                return result;
                #endregion
            }
            catch (DbException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                result = false;
                throw;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                result = false;
                throw;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                result = false;
                throw;
            }
            finally
            {
                // This logs on every exception path, since result becomes true only after Delete
                // returns.
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                            "ExamUnitRepository.DeleteIVD:fail.");
                }
            }
        }

        /// <summary>
        /// insert ivd to database
        /// <param name="handle"> database operation handle </param>
        /// <param name="ivd"> ivd object</param>
        /// <param name="relatedId"></param>
        /// <returns></returns>
        /// </summary>
        private bool InsertIVD(DBOptHandle handle, IIVD ivd, string relatedId)
        {
            // Update passes each element of IVDDevice here, so a single null entry aborts the
            // whole update.
            if (ivd == null)
            {
                throw new ArgumentNullException("ivd");
            }

            bool result = false;
            try
            {
                #region insert sql "INSERT t_ivd (ID,DeviceName...) VALUES (@ID,@DeviceName)"
                DBFieldInfo relatedIdDbInfo = OrmMapService.GetDBRelationfieldInfo(IVDClassFullName, RelatedExamUnitIdProperty);
                // The property map lists every mapped column of the IVD table. GetUpdateParams
                // turns the ivd's values into one parameter per column, keyed by column name.
                Dictionary<string, DBFieldInfo> fieldsInfo = OrmMapService.GetPropertyMapInfo(IVDClassFullName, relatedIdDbInfo.Table);
                Dictionary<string, DbParameter> columnsWhereClause = OrmMapService.GetUpdateParams(typeof(IVD), fieldsInfo, ivd);
                // The owning exam unit id comes from relatedId, not from the ivd object.
                // Dictionary.Add throws ArgumentException if the mapping already produced a
                // RelatedExamUnitID key.
                columnsWhereClause.Add(RelatedExamUnitIdColumn, DataAccess.CreateParameter("@RelatedExamUnitID", System.Data.DbType.String, relatedId));
                // Insert's bool is returned unchanged. A false result is logged by the finally
                // block without throwing.
                result = DBOptService.Insert(handle, columnsWhereClause, relatedIdDbInfo.Table);
                return result;
                #endregion
            }
            catch (DbException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            finally
            {
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                            "ExamUnitRepository.Update:fail, IVD is {0}.", ivd);
                }
            }
        }

        /// <summary>
        /// Writes the LabXpert's mapped values to the row whose Identify matches labXpert.Identify,
        /// through the caller's handle. A null argument throws before any work is done. Only
        /// DbException and ArgumentException are logged here, but the finally log runs on every
        /// failure.
        /// </summary>
        private bool UpdateLabXpert(DBOptHandle handle, ILabXpert labXpert)
        {
            if (labXpert == null)
            {
                throw new ArgumentNullException("labXpert");
            }

            bool result = false;
            try
            {
                #region update sql "UPDATE t_labxpert SET SWName, SWVersion,Validation= WHERE Identify = 1"
                DBFieldInfo identifyDbInfo = OrmMapService.GetDBfieldInfo(LabXpertClassFullName, DbIdColumn);
                Dictionary<string, DBFieldInfo> fieldsInfo = OrmMapService.GetPropertyMapInfo(LabXpertClassFullName, identifyDbInfo.Table);
                Dictionary<string, DbParameter> columnsWhereClause = OrmMapService.GetUpdateParams(typeof(LabXpert), fieldsInfo, labXpert);
                QuerySentence orderWhereClause = new QuerySentence();
                DbParameter[] expressions = new DbParameter[] { orderWhereClause.AddCondition(LogicOptType.And, DBCompareOpt.Equals, identifyDbInfo, labXpert.Identify) };
                // The Identify column is removed from the SET list, so the key appears only in the
                // WHERE condition built above.
                columnsWhereClause.Remove(identifyDbInfo.Column);
                // The update runs on the caller's handle, so it is finished or passed to
                // ProcessException together with the IVD delete and inserts in Update.
                result = DBOptService.Update(handle, columnsWhereClause, orderWhereClause, identifyDbInfo.Table, expressions);
                return result;
                #endregion
            }
            catch (DbException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                throw;
            }
            finally
            {
                if (!result)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                            "ExamUnitRepository.Update:fail, LabXpert is {0}.", labXpert);
                }
            }
        }
        #endregion
    }
}
