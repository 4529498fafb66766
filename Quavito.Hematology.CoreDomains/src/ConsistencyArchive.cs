/*
 * Holds the group and sample repositories used for manually entered Normal results as one object.
 * The class only stores and returns what is assigned to it, with no null check, no locking and no
 * other logic.
 */
namespace Quavito.Hematology.CoreDomains
{
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// Normal结果手工录入的归档实体
    /// </summary>
    public class ConsistencyArchive
    {
        private IConsistencyGroupRepository groupRepository;
        private IConsistencySampleRepository sampleRepository;

        /// <summary>
        /// Both repositories stay null until their setters are called.
        /// </summary>
        public ConsistencyArchive()
        {
        }

        /// <summary>
        /// 组别存储库
        /// </summary>
        public IConsistencyGroupRepository GroupRepository
        {
            get
            {
                return this.groupRepository;
            }
            set
            {
                this.groupRepository = value;
            }
        }

        /// <summary>
        /// 样本存储库
        /// </summary>
        public IConsistencySampleRepository SampleRepository
        {
            get
            {
                return this.sampleRepository;
            }
            set
            {
                this.sampleRepository = value;
            }
        }
    }
}
