/*
 * Holds two persisted LIS settings objects, each converting between its fields and a
 * ConfigStoreDictionary keyed by the names in a static field-name array. LisProtocolConfig loads
 * itself in its constructor through ConfigKeeper and throws if that read reports failure. Its
 * ToStoreObject and ToConfigObject use the same two keys by index, so the array order ties the
 * write and the read together. LisOrderConfig keeps one order-retention day count, which
 * ToConfigObject clamps to the range 1 to 2 when reading, and UpdateConfig sets it before handing
 * off to the base class.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
	#region LisProtocolConfig
	/// <summary>
	/// Lis相关的配置信息，包括协议
	/// </summary>
	public class LisProtocolConfig : BaseConfigDataWithFile, IEquatable<LisProtocolConfig>
	{
		#region Constructor
		public LisProtocolConfig()
			: base("LisProtocolConfig", "LisProtocolConfig.xml")
		{
			// Set before the read because GetConfigData takes the file type as its first argument.
			ConfigFileType = ConfigType.UserSetConfig;
			// If ConfigKeeper reports failure, the constructor throws, so callers never get an
			// instance after a failed read.
			if (!ConfigKeeper.GetConfigData(ConfigFileType, this))
			{
				throw new InvalidOperationException("Read LisProtocol config fail.");
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// 是否调整实验室分析模式与实际分析模式
		/// </summary>
		public bool IsAdjustLisAnalyzeMode
		{
			get { return isAdjustLisAnalyzeMode; }
			set { isAdjustLisAnalyzeMode = value; }
		}
		public string LisAlertProtocol
		{
			get { return lisAlertProtocol; }
			set { lisAlertProtocol = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// 获取可以存储的Config对象
		/// </summary>
		/// <returns>可以存储的Config对象</returns>
		public override ConfigStoreDictionary ToStoreObject()
		{
			ConfigStoreDictionary storeDict = new ConfigStoreDictionary();
			// Key order matters: index 0 is the protocol and index 1 the flag, and ToConfigObject
			// reads them back by the same indices.
			storeDict.Add(fieldmaps[0], new ConfigNode(lisAlertProtocol));
			// bool.ToString writes "True" or "False", which bool.TryParse in ToConfigObject
			// accepts back.
			storeDict.Add(fieldmaps[1], new ConfigNode(isAdjustLisAnalyzeMode.ToString()));
			
			return storeDict;
		}
		/// <summary>
		/// 指定的存储对象返回Config对象
		/// </summary>
		/// <param name="storeObject">指定的存储对象</param>
		/// <returns>Config对象</returns>
		public override bool ToConfigObject(ConfigStoreDictionary storeObject)
		{
			if (storeObject == null)
			{
				throw new ArgumentNullException("storeObject");
			}

			lisAlertProtocol = storeObject[fieldmaps[0]].ValueNode;
			// If the text is not a boolean, TryParse sets the flag to false and false is returned,
			// while the protocol read on the line before stays.
			bool isAdjustSucd = bool.TryParse(storeObject[fieldmaps[1]].ValueNode,out isAdjustLisAnalyzeMode);
			
			return isAdjustSucd;
		}
		public bool Equals(LisProtocolConfig other)
		{
			if (object.ReferenceEquals(other, null)) return false;

			// Both fields are compared; string == compares text ordinally, and null protocols on
			// both sides count as equal.
			return (lisAlertProtocol == other.lisAlertProtocol)
				&& (isAdjustLisAnalyzeMode == other.isAdjustLisAnalyzeMode);
		}
		public override bool Equals(object obj)
		{
			return Equals(obj as LisProtocolConfig);
		}
		public override int GetHashCode()
		{
			// Built from the same two fields Equals compares, so equal objects hash equally; for
			// true and "IS" the string hashed is "TrueIS".
			return (isAdjustLisAnalyzeMode.ToString() + lisAlertProtocol).GetHashCode();
		}
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture,
			"LisProtocolConfig(LisAlertProtocol={0},IsAdjustLisAnalyzeMode={1})", lisAlertProtocol, isAdjustLisAnalyzeMode);
		}
		#endregion

		#region Members
		private static string[] fieldmaps =
			new string[] { "LisAlertProtocol", "IsAdjustLisAnalyzeMode" };
		public bool isAdjustLisAnalyzeMode;

		/// <summary>
		/// This default is kept until a stored value is read in.
		/// </summary>
		private string lisAlertProtocol = "IS";
		#endregion
	}
	#endregion

    #region LisOrderConfig
	/// <summary>
	/// Lis 条码配置信息
	/// </summary>
	public class LisOrderConfig : BaseConfigData, IEquatable<LisOrderConfig>
	{
		#region Constructors
		/// <summary>
		/// 构造函数
		/// </summary>
		public LisOrderConfig()
            : base(ConfigTemplateName)
		{ }

		#endregion

		#region Properties
        /// <summary>
        /// 订单单保留天数
        /// </summary>
        public int DaysToKeepOrder
        {
            get
            {
                return daysToKeepOrder;           
            }

            set
            {
                daysToKeepOrder = value;
            }
        }
		#endregion

		#region Methods
        
		#region Operator
		/// <summary>
		/// 等于符号重载
		/// </summary>
		/// <param name="obj1">对象1</param>
		/// <param name="obj2">对象2</param>
		/// <returns>如果相等，返回true，不相等返回false</returns>
		public static bool operator ==(LisOrderConfig obj1, LisOrderConfig obj2)
		{
			return ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// 不等于符号重载
		/// </summary>
		/// <param name="obj1">对象1</param>
		/// <param name="obj2">对象2</param>
		/// <returns>如果不等，返回true，相等返回false</returns>
		public static bool operator !=(LisOrderConfig obj1, LisOrderConfig obj2)
		{
			return !ObjectHelper.Equals(obj1, obj2);
		}
		#endregion

        public bool UpdateConfig(int days)
        {
            this.daysToKeepOrder = days;
            // The day count is not clamped here; only ToConfigObject limits a stored value to 1 or
            // 2.
            return base.UpdateConfig(false);
        }
		/// <summary>
		/// 指定的存储对象返回Config对象
		/// </summary>
		/// <param name="storeObject">指定的存储对象</param>
		/// <returns>Config对象</returns>
		public override bool ToConfigObject(ConfigStoreDictionary storeObject)
		{
			if (storeObject == null)
			{
				throw new ArgumentNullException("storeObject");
			}

			// Worked cases: "5" parses and is cut to 2, "0" or "-3" is raised to 1, and text that
			// fails to parse falls to the else branch and becomes 1.
			int daysToKeep = 1;
			bool isOk = int.TryParse(
				storeObject[fieldmap[0]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out daysToKeep);
			if (isOk)
			{
				if (daysToKeep > 2)
				{
					daysToKeep = 2;
				}
				else if (daysToKeep < 1)
				{
					daysToKeep = 1;
				}
			}
			else
			{
				// Needed because a failed TryParse sets the out value to 0, not to the 1 assigned
				// above.
				daysToKeep = 1;
			}
			daysToKeepOrder = daysToKeep;

			// Always true: bad or out-of-range input is corrected instead of reported.
			return true;
		}
		/// <summary>
		/// 获取可以存储的Config对象
		/// </summary>
		/// <returns>可以存储的Config对象</returns>
		public override ConfigStoreDictionary ToStoreObject()
		{
			ConfigStoreDictionary storeDict = new ConfigStoreDictionary();
            // Invariant culture matches the parse in ToConfigObject, so the stored digits read
            // back the same.
            storeDict.Add(fieldmap[0], new ConfigNode(daysToKeepOrder.ToString(CultureInfo.InvariantCulture)));

			return storeDict;
		}


		/// <summary>
		/// 判断两个LisConfig是否相等
		/// </summary>
		/// <param name="other">与本对象进行比较的对象</param>
		/// <returns>true表示相等，false表示不相等</returns>
		public bool Equals(LisOrderConfig other)
		{
			if (object.ReferenceEquals(other, null)) return false;

			return (this.daysToKeepOrder == other.daysToKeepOrder);
		}

		/// <summary>
		/// 判断两个LisConfig是否相等
		/// </summary>
		/// <param name="obj">与本对象进行比较的对象</param>
		/// <returns>true表示相等，false表示不相等</returns>
		public override bool Equals(object obj)
		{
            return Equals(obj as LisOrderConfig);
		}

		/// <summary>
		/// 当前Lis配置信息的Hash值
		/// </summary>
		/// <returns>Hash值</returns>
		public override int GetHashCode()
		{
            // Hashes the day count's text, the only field Equals compares.
            return this.daysToKeepOrder.ToString().GetHashCode() ;
		}

		/// <summary>
		/// 打印Lis配置信息
		/// </summary>
		/// <returns>Lis配置信息</returns>
		public override string ToString()
		{
			return String.Format(
				CultureInfo.CurrentCulture,
                "LisOrderConfig(daysToKeepOrder={0})",
                this.daysToKeepOrder);
		}
		#endregion

		#region Members
        private static string[] fieldmap = new string[] 
		{ 
						"DaysToKeepOrder"
		};
		private const string ConfigTemplateName = "LisOrderConfig";
		private int daysToKeepOrder = 1;//订单保留天数
		#endregion
	}
	#endregion
}
