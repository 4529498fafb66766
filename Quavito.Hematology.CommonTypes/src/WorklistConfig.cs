namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 工作列表配置
    /// </summary>
    public class WorklistConfig : BaseConfigData, IEquatable<WorklistConfig>
    {
        /// <summary>
        /// 字段名列表
        /// </summary>
        private static string[] fieldmap = new string[] { "DaysToDisplayWorklist" };

        /// <summary>
        /// 配置文件的模板名
        /// </summary>
        private const string ConfigTemplateName = "WorklistConfig";

        #region 成员变量

        /// <summary>
        /// 显示最近n天的样本
        /// </summary>
        private int daysToDisplayWorklist;

        /// <summary>
        /// 保存的天数,最大日期-保存日期
        /// </summary>
        private int reserveDays;

        private int maxDay;

        private int minDay;

        private int defaultDay;

        private List<InstrumentType> supportInstrumentTypes;
        #endregion 成员变量

        #region 构造方法

        /// <summary>
        /// Initializes a new instance of the <see cref="WorklistConfig" /> class.
        /// </summary>
        public WorklistConfig()
            : base(ConfigTemplateName)
        {
            // Any exception while reading, or a null result, falls back to a new
            // WorklistReadOnlyConfig.
            WorklistReadOnlyConfig config = null;
            try
            {
                config = ConfigProvider.ReadConfig<WorklistReadOnlyConfig>();
            }
            catch
            { 
            }
            finally
            {
                if (config == null)
                {
                    config = new WorklistReadOnlyConfig();
                }

                // The limits must be in place before any write through DaysToDisplayWorklist,
                // because that setter clamps against them.
                maxDay = config.MaxDay;
                minDay = config.MinDay;
                defaultDay = config.DefaultDay;
                reserveDays = config.MaxReserveDay;
                supportInstrumentTypes = config.SupportInstrumentTypes;
                // Written to the field directly, so the default is not clamped here, unlike in
                // ToConfigObject.
                this.daysToDisplayWorklist = this.defaultDay;

            }
        }
        #endregion 构造方法

        #region 公开属性

        /// <summary>
        /// 显示最近n天的样本
        /// </summary>
        /// <returns>显示最近n天的样本</returns>
        public int DaysToDisplayWorklist
        {
            get
            {
                return this.daysToDisplayWorklist;
            }
            set
            {
                // The maximum is checked first. With a minimum of 1 and a maximum of 30, 45
                // becomes 30, 0 becomes 1 and 7 stays 7.
                if (value > this.maxDay)
                {
                    this.daysToDisplayWorklist = this.maxDay;
                }
                else if (value < this.minDay)
                {
                    this.daysToDisplayWorklist = this.minDay;
                }
                else
                {
                    this.daysToDisplayWorklist = value;
                }
            }
        }

        /// <summary>
        /// Comes only from the read-only config. It is not saved by ToStoreObject, but it still
        /// counts in Equals and ToString.
        /// </summary>
        public int ReserveDays
        {
            get
            {
                return this.reserveDays;
            }
        }

        /// <summary>
        /// 显示天数的最大值
        /// </summary>
        /// <returns>显示天数的最大值</returns>
        public int MaxDaysToDisplayWorklist
        {
            get
            {
                return this.maxDay;
            }
        }

        /// <summary>
        /// 显示天数的最小值
        /// </summary>
        /// <returns>显示天数的最小值</returns>
        public int MinDaysToDisplayWorklist
        {
            get
            {
                return this.minDay;
            }
        }

        /// <summary>
        /// 显示天数的默认值
        /// </summary>
        /// <returns>显示天数的默认值</returns>
        public int DefaultDaysToDisplayWorklist
        {
            get
            {
                return this.defaultDay;
            }
        }

        public List<InstrumentType> SupportInstrumentTypes
        {
            get
            {
                // Returns a copy so callers cannot change the stored list. A null list from the
                // read-only config makes this throw.
                return new List<InstrumentType>(supportInstrumentTypes);
            }
        }
        #endregion 公开属性

        #region 公开方法

        /// <summary>
        /// 重载等号运算符，以支持对象比较
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较是否相等</returns>
        public static bool operator ==(WorklistConfig obj1, WorklistConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等号运算符，以支持对象比较
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较是否不等</returns>
        public static bool operator !=(WorklistConfig obj1, WorklistConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 更新显示天数
        /// </summary>
        /// <param name="days">显示天数</param>
        /// <returns>返回是否成功</returns>
        public bool UpdateConfig(int days)
        {
            // The setter clamps the value before the base class saves it.
            DaysToDisplayWorklist = days;
            return base.UpdateConfig(false);
        }

        /// <summary>
        /// 转换为配置对象的方法
        /// </summary>
        /// <param name="storeObject">存储对象</param>
        /// <returns>是否成功</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // A missing key or text that does not parse leaves the default. A parsed value still
            // passes through the clamp, so a stored 90 with a maximum of 30 loads as 30. This
            // method always returns true.
            int daysToDisplayWorklistValue = this.defaultDay;
            bool isSuccess = false;
            if (storeObject.ContainsKey(fieldmap[0]))
            {
                isSuccess = int.TryParse(storeObject[fieldmap[0]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out daysToDisplayWorklistValue);
            }
            
            if (isSuccess)
            {
                this.DaysToDisplayWorklist = daysToDisplayWorklistValue;
            }
            else
            {
                // Unlike in the constructor, the default goes through the setter here and is
                // clamped.
                this.DaysToDisplayWorklist = this.defaultDay;
            }

            return true;
        }

        /// <summary>
        /// 转换为库存储对象的方法
        /// </summary>
        /// <returns>存储对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // Only the day count is saved. The limits and reserve days come from the read-only
            // config each time an instance is built.
            storeObject.Add(fieldmap[0], new ConfigNode(this.daysToDisplayWorklist.ToString(CultureInfo.InvariantCulture)));

            return storeObject;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>A value indicating whether this object rear is equal to the current object</returns>
        public bool Equals(WorklistConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Only the day count and reserve days are compared, not the limits, the default or the
            // instrument types.
            if (this.daysToDisplayWorklist == other.daysToDisplayWorklist && this.reserveDays == other.reserveDays)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>A value indicating whether this object rear is equal to the current object</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as WorklistConfig);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal configs hash alike.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A String that represents the current object.</returns>
        public override string ToString()
        {
            String strRet = string.Format(
                CultureInfo.CurrentCulture,
                "WorklistConfig(daysToDisplayWorklist={0}, reserveDays={1})",
                this.daysToDisplayWorklist,
                this.reserveDays);

            return strRet;
        }

        #endregion 公开方法
    }
}
