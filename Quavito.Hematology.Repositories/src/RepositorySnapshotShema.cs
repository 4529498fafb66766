using System.Data;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// 仓库数据库快照架构类
    /// </summary>
    public class RepositorySnapshotShema
    {
        /// <summary>
        /// The origin schema
        /// </summary>
        private DataSet originSchema;

        /// <summary>
        /// The snapshot schema
        /// </summary>
        private DataSetSnapshot snapshotSchema;

        /// <summary>
        /// Prevents a default instance of the <see cref="RepositorySnapshotShema"/> class from being created.
        /// </summary>
        private RepositorySnapshotShema() { }

        /// <summary>
        /// Gets the origin schema.
        /// </summary>
        /// <value>
        /// The origin schema.
        /// </value>
        public DataSet OriginSchema
        {
            get { return originSchema; }
        }

        /// <summary>
        /// Gets the snapshot schema.
        /// </summary>
        /// <value>
        /// The snapshot schema.
        /// </value>
        public DataSetSnapshot SnapshotSchema
        {
            get { return snapshotSchema; }
        }

        /// <summary>
        /// Creates the snapshot schema.
        /// </summary>
        /// <param name="originSchema">原始架构.</param>
        /// <returns>返回实例化的仓库快照架构对象</returns>
        public static RepositorySnapshotShema CreateSnapshotSchema(DataSet originSchema)
        {
            RepositorySnapshotShema obj = null;

            // A null layout yields a null result, not an exception; callers must check for it.
            if (originSchema != null)
            {
                // DataSet.Clone copies only the structure, not the rows, so the stored layout is
                // detached from the caller's set and its later schema changes.
                originSchema = originSchema.Clone();
                obj = new RepositorySnapshotShema();
                obj.originSchema = originSchema;
                // Built from the clone, so the snapshot and OriginSchema describe the same layout.
                obj.snapshotSchema = DataSetSnapshot.ToSnapshot(originSchema);
            }
            return obj;
        }
    }
}
