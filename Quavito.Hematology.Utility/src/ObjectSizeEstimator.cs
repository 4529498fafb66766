namespace Quavito.Hematology.Utility {
    /// <summary>
    /// 简单统计对象粗略占用内存情况
    /// 应对的场景为对于业务对象进行初步的估算
    /// 不一定所有对象都统计，统计的对象应为会导致内存部分增长的对象
    /// date:2014-03-15
    /// </summary>
    public class ObjectSizeEstimator
    {
        /// <summary>
        /// 私有构造函数避免被其他类型实例化
        /// </summary>
        private ObjectSizeEstimator()
        {
        }

        /// <summary>
        /// 统计器实例
        /// </summary>
        public static ObjectSizeEstimator Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 统计粗略单个字符串大小
        /// </summary>
        /// <param name="lengthExpected">预期长度限制，如果不限制设置为0</param>
        /// <returns>单个字符串占用内存</returns>
        public int EstimateSingleStringSize(int lengthExpected)
        {
            // 4 bytes plus 2 bytes per UTF-16 character: 10 characters give 24, and 0 gives 4. The
            // result is a rough figure, not a measured size.
            return 4 + lengthExpected * 2;
        }

        /// <summary>
        /// 静态实例
        /// </summary>
        private static ObjectSizeEstimator instance = new ObjectSizeEstimator();
    }
}
