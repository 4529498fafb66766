/*
 * Keeps a single shared list of analyzer summaries together with a version string that changes
 * only when the list content changes. Instance creates the object on first use. The constructor,
 * and every assignment to AnalyzerSummarys that is accepted, calls UpdateVersion, which stores a
 * new GUID string. All reads and writes lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class AnalyzerSummaryModel
    {
        private AnalyzerSummaryModel()
        {
            UpdateVersion();
        }

        public static AnalyzerSummaryModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AnalyzerSummaryModel();
                }

                return instance;
            }
        }

        string version;

        /// <summary>
        /// 版本信息，客户端同步时用
        /// </summary>
        [DataMember]
        public string Version
        {
            get
            {
                lock (this)
                {
                    return version;
                }
            }
            // Assigning Version has no effect; the value changes only through UpdateVersion.
            set
            {
            }
        }

        List<AnalyzerSummary> analyzerSummarys;

        [DataMember]
        public List<AnalyzerSummary> AnalyzerSummarys
        {
            get
            {
                lock (this)
                {
                    // Returns the stored list itself, so callers read and modify it outside this
                    // lock.
                    return analyzerSummarys;
                }
            }
            set
            {
                lock (this)
                {
                    bool updateVersion;

                    if (analyzerSummarys == null && value == null)
                    {
                        updateVersion = false;
                    }
                    else if (analyzerSummarys != null && value != null)
                    {
                        // The lists count as equal when every element of each is found in the
                        // other by ==, ignoring order and repeats. Replacing [A, B] with [B, A],
                        // or [A, A] with [A], keeps the old list and version, while adding C
                        // changes both.
                        updateVersion = ((analyzerSummarys.All(a => value.Exists(b => a == b)))
                            && (value.All(a => analyzerSummarys.Exists(b => a == b))))
                            ? false : true;
                    }
                    else
                    {
                        // A null on exactly one side always counts as a change.
                        updateVersion = true;
                    }

                    if (updateVersion)
                    {
                        analyzerSummarys = value;
                        UpdateVersion();
                    }
                }
            }
        }

        private void UpdateVersion()
        {
            lock (this)
            {
                version = GuidCreator.NewGuid().ToString();
            }
        }

        static AnalyzerSummaryModel instance;
    }
}
