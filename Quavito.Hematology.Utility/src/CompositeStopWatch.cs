/*
 * Builds a tree of named stopwatches for timing an operation and its sub-steps. NewSubStopwatch
 * creates a child and attaches it to the parent, and the caller starts and stops each child on its
 * own. ToString walks the tree recursively and prints each node's elapsed milliseconds. Parent and
 * child clocks are separate, so a child's time is never added into the parent's figure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// 操作时间组合计数子实例
    /// </summary>
    public class CompositeStopWatch
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcName">计数名称</param>
        public CompositeStopWatch(string srcName)
        {
            if (srcName == null)
            {
                throw new ArgumentNullException("srcName");
            }

            // The name may be empty but not null; it only appears in the ToString output.
            this.name = srcName;
        }

        /// <summary>
        /// 经过的毫秒数
        /// </summary>
        public long ElapseMilliseconds
        {
            get
            {
                return this.stopWatch.ElapsedMilliseconds;
            }
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        public void Start()
        {
            this.stopWatch.Start();
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        public void Stop()
        {
            this.stopWatch.Stop();
        }

        /// <summary>
        /// 新建一子计数实例
        /// </summary>
        /// <param name="subName">子名称</param>
        /// <returns>子计数实例</returns>
        public CompositeStopWatch NewSubStopwatch(string subName)
        {
            if (subName == null)
            {
                throw new ArgumentNullException("subName");
            }

            CompositeStopWatch tChild = new CompositeStopWatch(subName);
            // Children keep their creation order and are never removed, and the same sub-name may
            // be added more than once.
            this.children.Add(tChild);
            return tChild;
        }

        /// <summary>
        /// 获取对象字符串
        /// </summary>
        /// <returns>对象字符串</returns>
        public override string ToString()
        {
            StringBuilder tBuilder = new StringBuilder();
            this.WriteDebuggingOutputString(tBuilder);
            return tBuilder.ToString();
        }

        /// <summary>
        /// 写入调试输出的字符串
        /// </summary>
        /// <param name="builder">构造该字符串的builder</param>
        private void WriteDebuggingOutputString(StringBuilder builder)
        {
            // Output is name:ms with children in parentheses, comma-separated and nested; e.g.
            // root Load at 120 ms with children Read at 80 and Parse at 30 prints
            // Load:120(Read:80,Parse:30). Elapsed time is read live, so a watch still running
            // shows its current value.
            builder.AppendFormat("{0}:{1}", this.name, this.stopWatch.ElapsedMilliseconds);
            if (this.children.Count > 0)
            {
                builder.Append("(");
                int tIndex = 0;
                foreach (CompositeStopWatch tChild in this.children)
                {
                    // A comma goes only between children, never before the first one.
                    if (tIndex > 0)
                    {
                        builder.Append(",");
                    }

                    tChild.WriteDebuggingOutputString(builder);
                    ++tIndex;
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// 计数的名称
        /// </summary>
        private string name = string.Empty; //可以比较的名称
        /// <summary>
        /// 计数器
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// 子计数集合
        /// </summary>
        private List<CompositeStopWatch> children = new List<CompositeStopWatch>();
    }
}
