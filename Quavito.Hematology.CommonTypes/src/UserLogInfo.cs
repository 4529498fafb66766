namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;
    using Quavito.Hematology.UserLogService;

    /// <summary>
    /// 用户日志信息
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class UserLogInfo : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserLogInfo" /> class.
        /// </summary>
        public UserLogInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserLogInfo" /> class.
        /// </summary>
        /// <param name="src">源日志</param>
        public UserLogInfo(UserLogInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Copies all seven properties. Strings are immutable, so the copy shares nothing with
            // the source that can change.
            this.Id = src.Id;
            this.Detail = src.Detail;
            this.Summary = src.Summary;
            this.RecordTime = src.RecordTime;
            this.Level = src.Level;
            this.LogType = src.LogType;
            this.OptName = src.OptName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserLogInfo" /> class.
        /// </summary>
        /// <param name="src">源日志</param>
        public UserLogInfo(ILogInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.Id = src.Id;
            this.Level = src.Level;
            this.Detail = src.Detail;
            this.Summary = src.Summary;
            this.RecordTime = src.RecordTime;
            this.OptName = src.OptName;
            // The enum is stored as its int value, and ToLogInfo casts it back.
            this.LogType = (int)src.Type;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserLogInfo" /> class.
        /// </summary>
        /// <param name="id">日志编号</param>
        /// <param name="optName">操作名称</param>
        /// <param name="level">日志等级</param>
        /// <param name="type">日志状态</param>
        /// <param name="summary">摘要</param>
        /// <param name="detail">详细信息</param>
        /// <param name="recordTime">记录时间</param>
        public UserLogInfo(int id, string optName, int level, int type, string summary, string detail, DateTime recordTime)
        {
            // The int id widens to the long Id without loss.
            this.Id = id;
            this.OptName = optName;
            this.Level = level;
            this.LogType = type;
            this.Summary = summary;
            this.Detail = detail;
            this.RecordTime = recordTime;
        }

        /// <summary>
        /// 获取或设置日志编号
        /// </summary>
        /// <returns>日志编号</returns>
        [DataMember]
        public long Id
        {
            get;
            set;
        }        

        /// <summary>
        /// 获取或设置日志等级
        /// </summary>
        /// <returns>日志等级</returns>
        [DataMember]
        public int Level
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置操作名称
        /// </summary>
        /// <returns>操作名称</returns>
        [DataMember]
        public string OptName
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置记录时间
        /// </summary>
        /// <returns>记录时间</returns>
        [DataMember]
        public DateTime RecordTime
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置摘要
        /// </summary>
        /// <returns>摘要</returns>
        [DataMember]
        public string Summary
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置详细信息
        /// </summary>
        /// <returns>详细信息</returns>
        [DataMember]
        public string Detail
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置操作类型
        /// </summary>
        /// <returns>操作类型</returns>
        [DataMember]
        public int LogType
        {
            get;
            set;
        }

        /// <summary>
        /// Deep copy of this object
        /// </summary>
        /// <returns>A new cloned object</returns>
        public object Clone()
        {
            return new UserLogInfo(this);
        }

        /// <summary>
        /// ToLogInfo
        /// </summary>
        /// <returns>log info</returns>
        public ILogInfo ToLogInfo()
        {
            // In the default unchecked context, an Id of 2147483648 narrows to -2147483648.
            // LogType is cast back to the enum without checking that the value is defined.
            // ContinueTime is always 1 and Source always empty in the result.
            return new LogInfo()
            {
                ContinueTime = 1,
                Detail = this.Detail,
                Summary = this.Summary,
                Id = (int)this.Id,
                Level = this.Level,
                OptName = this.OptName,
                RecordTime = this.RecordTime,
                Source = string.Empty,
                Type = (LogType)this.LogType
            };
        }
    }
}
