/*
 * Holds one cell-category result from a third-party slide scan. It carries a count and an absolute
 * value typed as object, a nullable percentage, nullable count and percentage limits, a unit and a
 * remark, all exposed as DataMember properties for data-contract serialization. Clone goes through
 * the copy constructor. Value equality compares every field, using object.Equals for the two
 * object-typed values, while GetHashCode reads only the absolute value so that equal instances
 * hash alike. FormatCellCategoryCountValue turns a raw count into display text and needs no
 * instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// 细胞分类测量结果实体
	/// </summary>
	[DataContract(Namespace = "http://labsystem.example/")]
	public class ThirdPartyScanningCellCategoryMeasurement : ICloneable, IEquatable<ThirdPartyScanningCellCategoryMeasurement>
	{
		/// <summary>
		/// Typed as object, so any boxed or reference value can be stored. Equals compares it with
		/// object.Equals, so a boxed int 5 equals another boxed int 5 but not a boxed long 5.
		/// </summary>
		private object count;					// 细胞计数

		/// <summary>
		/// Nullable. Equals uses lifted ==, so null matches only null and 10 matches only 10.
		/// </summary>
		private int? countHighLimit;			// 细胞计数范围上限

		private int? countLowLimit;				// 细胞计数范围下限

		/// <summary>
		/// Nullable double. Lifted == in Equals treats two nulls as equal, and null versus 0.0 as
		/// unequal.
		/// </summary>
		private double? percentage;				// 百分比结果

		private double? percentageHighLimit;	// 百分比范围上限

		private double? percentageLowLimit;		// 百分比范围下限

		/// <summary>
		/// GetHashCode reads only this field, so changing Abs on an instance held in a hash set or
		/// used as a dictionary key moves it to a different bucket.
		/// </summary>
		private object abs;						// 绝对数结果

		/// <summary>
		/// Starts as empty rather than null, but the setter accepts null. Equals then tells null
		/// from empty, because string == does.
		/// </summary>
		private string absUnit = string.Empty;	// 绝对数单位

		private string cellCategoryRemark = string.Empty;	// 细胞分类备注

		/// <summary>
		/// 构造函数
		/// </summary>
		public ThirdPartyScanningCellCategoryMeasurement()
		{
		}

		/// <summary>
		/// 拷贝构造函数
		/// </summary>
		/// <param name="src"></param>
		public ThirdPartyScanningCellCategoryMeasurement(ThirdPartyScanningCellCategoryMeasurement src)
		{
			// Rejects a null source before any field is read.
			if (src == null)
			{
				throw new ArgumentNullException("src");
			}

			// Copies field by field. Strings are immutable and nullable numbers are values, so
			// they carry over independently. For count and abs only the reference is copied, so a
			// mutable object stored there is shared by source and copy. A field added to the class
			// has to be added here, in Equals and in ToString to take part in copying, comparison
			// and output.
			this.count = src.count;
			this.abs = src.abs;
			this.absUnit = src.absUnit;
			this.percentage = src.percentage;
			this.countLowLimit = src.countLowLimit;
			this.countHighLimit = src.countHighLimit;
			this.percentageLowLimit = src.percentageLowLimit;
			this.percentageHighLimit = src.percentageHighLimit;
			this.cellCategoryRemark = src.cellCategoryRemark;
		}

		#region 属性

		/// <summary>
		/// 细胞计数
		/// </summary>
		[DataMember]
		public object Count
		{
			get { return this.count; }
			set { this.count = value; }
		}

		/// <summary>
		/// 细胞计数范围上限
		/// </summary>
		[DataMember]
		public int? CountHighLimit
		{
			get { return this.countHighLimit; }
			set { this.countHighLimit = value; }
		}

		/// <summary>
		/// 细胞计数范围下限
		/// </summary>
		[DataMember]
		public int? CountLowLimit
		{
			get { return this.countLowLimit; }
			set { this.countLowLimit = value; }
		}

		/// <summary>
		/// 百分比结果
		/// </summary>
		[DataMember]
		public double? Percentage
		{
			get { return this.percentage; }
			set { this.percentage = value; }
		}

		/// <summary>
		/// 百分比范围上限
		/// </summary>
		[DataMember]
		public double? PercentageHighLimit
		{
			get { return this.percentageHighLimit; }
			set { this.percentageHighLimit = value; }
		}

		/// <summary>
		/// 百分比范围下限
		/// </summary>
		[DataMember]
		public double? PercentageLowLimit
		{
			get { return this.percentageLowLimit; }
			set { this.percentageLowLimit = value; }
		}

		/// <summary>
		/// 绝对数结果
		/// </summary>
		[DataMember]
		public object Abs
		{
			get { return this.abs; }
			set { this.abs = value; }
		}

		/// <summary>
		/// 绝对数单位
		/// </summary>
		/// <remarks>常见单位：10^9/L，10^6/L，%</remarks>
		[DataMember]
		public string AbsUnit
		{
			get { return this.absUnit; }
			set { this.absUnit = value; }
		}

		/// <summary>
		/// 细胞分类备注
		/// </summary>
		[DataMember]
		public string CellCategoryRemark
		{
			get { return this.cellCategoryRemark; }
			set { this.cellCategoryRemark = value; }
		}

		#endregion

		/// <summary>
		/// 重载"=="运算符
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <returns></returns>
		public static bool operator ==(ThirdPartyScanningCellCategoryMeasurement obj1, ThirdPartyScanningCellCategoryMeasurement obj2)
		{
			return ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// 重载"!="运算符
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <returns></returns>
		public static bool operator !=(ThirdPartyScanningCellCategoryMeasurement obj1, ThirdPartyScanningCellCategoryMeasurement obj2)
		{
			return !ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// 格式化细胞分类计数值.
		/// </summary>
		/// <param name="val">原始值.</param>
		/// <returns>格式化后的值.</returns>
		public static string FormatCellCategoryCountValue(object val)
		{
			// Null yields an empty string rather than throwing.
			if (val == null)
			{
				return string.Empty;
			}

			// A boxed int is formatted with the current culture. For example, 1234 gives "1234",
			// and -5 uses that culture's negative sign.
			if (val is int)
			{
				return ((int)val).ToString(CultureInfo.CurrentCulture);
			}

			// Any other value, a string included, is rendered by its own ToString.
			return val.ToString();
		}

		/// <summary>
		/// 拷贝此ThirdPartyScanningCellCategoryMeasurement的副本
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// Delegates to the copy constructor, so the clone shares the count and abs references
			// with this instance.
			return new ThirdPartyScanningCellCategoryMeasurement(this);
		}

		/// <summary>
		/// 和另外一个实体进行相等性比较
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(ThirdPartyScanningCellCategoryMeasurement other)
		{
			// A null other gives false. Otherwise every field must match: object.Equals for count
			// and abs (a null on either side is handled), ordinal string == for the unit and
			// remark, and lifted == for the nullable numbers.
			if (!object.ReferenceEquals(other, null) &&
				object.Equals(this.count, other.count) &&
				object.Equals(this.abs, other.abs) &&
				this.absUnit == other.absUnit &&
				this.percentage == other.percentage &&
				this.countHighLimit == other.countHighLimit &&
				this.countLowLimit == other.countLowLimit &&
				this.percentageHighLimit == other.percentageHighLimit &&
				this.percentageLowLimit == other.percentageLowLimit &&
				this.cellCategoryRemark == other.cellCategoryRemark)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 和另外一个对象进行相等性比较
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// A null argument, or an object of another type, becomes null through as, so the typed
			// overload returns false.
			return Equals(obj as ThirdPartyScanningCellCategoryMeasurement);
		}

		/// <summary>
		/// 获取此对象的哈希码
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Instances equal under Equals have abs values equal under object.Equals, and so the
			// same hash. Every instance with a null abs hashes to 0.
			if (this.abs != null)
			{
				return this.abs.GetHashCode();
			}

			return 0;
		}

		/// <summary>
		/// 得到字符串形式
		/// </summary>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])", Justification = "No need to check format provider on debug output.")]
		public override string ToString()
		{
			// Null fields render as empty text, and numbers follow the current culture.
			return string.Format(
				CultureInfo.CurrentCulture,
				"HemaScanningCellCategoryMeasurement(count={0}, abs={1}, absUnit={2}, percentage={3}, this.countLowLimit={4}, this.countHighLimit={5}, this.percentageLowLimit={6}, this.percentageHighLimit={7}, this.cellCategoryRemark={8}.)",
				this.count,
				this.abs,
				this.absUnit,
				this.percentage,
				this.countLowLimit,
				this.countHighLimit,
				this.percentageLowLimit,
				this.percentageHighLimit,
				this.cellCategoryRemark);
		}

		/// <summary>
		/// 百分比的常数
		/// </summary>
		public const string PercentageUnit = "%";

		/// <summary>
		/// 百分比结果小数位数
		/// </summary>
		public const int PercentagePrecision = 1;

		/// <summary>
		/// 百分比范围小数位数
		/// </summary>
		public const int PercentageLimitPrecision = 0;
	}
}
