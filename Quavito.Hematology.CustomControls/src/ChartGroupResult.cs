/*
 * Holds the records a chart control reads and the argument objects it raises with its events. Two
 * value types each carry one entry of group data or extended fields, and two classes bundle one
 * parameter's name, format, mean and SD with an array of those entries. A further struct pairs an
 * entry's original value, date and index with a PointF plot coordinate and a flag. The EventArgs
 * types carry a key type, a focus index, a new-bottle flag or scroll details. Nothing here
 * computes or checks values: each property reads or writes its backing field directly.
 */
using System;
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
	/// <summary>
	/// 存储厂家组数据的某一项数据
	/// </summary>
	public struct OneGroupResult
	{
		/// <summary>
		/// Because this is a struct, a default instance has a DateTime.MinValue date, null strings
		/// and a zero Sdi. Assigning an instance to a variable copies all seven fields, so changing
		/// that copy through its setters leaves the array element it came from unchanged.
		/// </summary>
		private DateTime sqcDate;
        private string qcValue;
	    /// <summary>
	    /// Sdi is the only measure kept as a double; the value, count, mean and SD are held as
	    /// strings, so any arithmetic on them needs the caller to parse them first.
	    /// </summary>
	    private double sdi;
		private string facilityCount;
		private string groupMean;
		private string groupSD;
        private string prompt;
		public DateTime SqcDate
		{
			get { return sqcDate; }
			set { sqcDate = value; }
		}

		public string QcValue
		{
            get { return qcValue; }
			set { qcValue = value; }
		}
        public double Sdi
        {
            get { return sdi; }
            set { sdi = value; }
        }
		public string FacilityCount
		{
			get { return facilityCount; }
			set { facilityCount = value; }
		}
		public string GroupMean
		{
			get { return groupMean; }
			set { groupMean = value; }
		}
		public string GroupSD
		{
			get { return groupSD; }
			set { groupSD = value; }
		}

		public string Prompt
		{
			get { return prompt; }
			set { prompt = value; }
		}
    
	}
    /// <summary>
    /// 存储扩展字段
    /// </summary>
	public struct OnePreciseResult
    {
        /// <summary>
        /// As with OneGroupResult, a copied instance is independent, and an element's fields can be
        /// changed in place only by assigning through the array index, as in arr[0].Prompt = value.
        /// </summary>
        private string batch;
        public string Batch
        {
            get { return batch; }
            set { batch = value; }
        }
        private string lotNo;
        public string LotNo
        {
            get { return lotNo; }
            set { lotNo = value; }
        }
        private DateTime expiryDate;
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        private double pi;
        public double PI
        {
            get { return pi; }
            set { pi = value; }
        }
        private string facilityCount;
        public string FacilityCount
        {
            get { return facilityCount; }
            set { facilityCount = value; }
        }
        private string innerSD;
        public string InnerSD
        {
            get { return innerSD; }
            set { innerSD = value; }
        }
        private string groupSD;
        public string GroupSD
        {
            get { return groupSD; }
            set { groupSD = value; }
        }
        private string prompt;
        public string Prompt
		{
			get { return prompt; }
			set { prompt = value; }
		}
    }
   /// <summary>
    /// 存储某一个参数的厂家组数据
    /// </summary>
	public class GroupPreciseResult
    {
        private string paramName;
        private string valueFormat;
        private double mean;
        private double sd;
        private OnePreciseResult[] resultArray;

        /// <summary>
        /// The array reference is stored as given, without copying or a null check. Later changes
        /// the caller makes to its elements show through GetGroupResult, and a null array comes
        /// back as null.
        /// </summary>
        public GroupPreciseResult(string name, string unitFormat, double srcMean, double srcSD, OnePreciseResult[] srcResult)
        {
            this.paramName = name;
            this.valueFormat = unitFormat;
            this.mean = srcMean;
            this.sd = srcSD;
            this.resultArray = srcResult;
        }
        public string ParamName
        {
            get
            {
                return this.paramName;
            }
        }
        public string ValueFormat
        {
            get
            {
                return this.valueFormat;
            }
        }
        public double Mean
        {
            get
            {
                return this.mean;
            }
        }
        public double SD
        {
            get
            {
                return this.sd;
            }
        }
        public OnePreciseResult[] GetGroupResult()
        {
            return this.resultArray;
        }
    }

	/// <summary>
	/// 存储某一个参数的厂家组数据
	/// </summary>
	public class GroupResult
	{
		private string paramName;
		private string unit;
		private string valueFormat;
		private double mean;
		private double sd;
		private OneGroupResult[] resultArray;

		/// <summary>
		/// Stores srcResult as given, like GroupPreciseResult, so GetGroupResult hands back that
		/// same array, or null if null was passed. Mean and sd are kept as passed and are not
		/// derived from the entries.
		/// </summary>
		public GroupResult(string name, string srcUnit, string unitFormat, double srcMean, double srcSD, OneGroupResult[] srcResult)
		{
			this.paramName = name;
			this.unit = srcUnit;
			this.valueFormat = unitFormat;
			this.mean = srcMean;
			this.sd = srcSD;
			this.resultArray = srcResult;
		}

		public string ParamName
		{
			get
			{
				return this.paramName;
			}
		}

		public string Unit
		{
			get
			{
				return this.unit;
			}
		}

		public string ValueFormat
		{
			get
			{
				return this.valueFormat;
			}
		}



		public double Mean
		{
			get
			{
				return this.mean;
			}
		}

		public double SD
		{
			get
			{
				return this.sd;
			}
		}

		public OneGroupResult[] GetGroupResult()
		{
			return this.resultArray;
		}

	}

	/// <summary>
	/// 存储厂家组数据的计算结果
	/// </summary>
	public struct GroupDrawPoint
	{
		/// <summary>
		/// The org-prefixed fields keep the source entry's value, date and index next to the
		/// computed CoordValue, so each point carries the entry data alongside its PointF position.
		/// </summary>
		private double orgSqcValue;
		private DateTime orgSqcDate;
		private int orgIndex;
		private PointF coordValue;
		private PointFlag flag;

		public double OrgSqcValue
		{
			get { return orgSqcValue; }
			set { orgSqcValue = value; }
		}

		public DateTime OrgSqcDate
		{
			get { return orgSqcDate; }
			set { orgSqcDate = value; }
		}

		public int OrgIndex
		{
			get { return orgIndex; }
			set { orgIndex = value; }
		}

		public PointF CoordValue
		{
			get { return coordValue; }
			set { coordValue = value; }
		}

		public PointFlag Flag
		{
			get { return flag; }
			set { flag = value; }
		}
	}

	/// <summary>
	/// 按键事件参数
	/// </summary>
	public class DialogKeyEventArgs : EventArgs
	{
		private DialogKeyType keyType;

		public DialogKeyType KeyType
		{
			get { return keyType; }
			set { keyType = value; }
		}
	}

	/// <summary>
	/// 线段冲出Chart的事件
	/// </summary>
	public class FocusLineEventArgs : EventArgs
	{
		/// <summary>
		/// Holds an int index with no range check; an instance whose index was never set reports 0.
		/// </summary>
		private int focusIndex;

		public int FocusIndex
		{
			get { return focusIndex; }
			set { focusIndex = value; }
		}
	}
    /// <summary>
    /// 绘制新瓶线事件
    /// </summary>
    public class NewBottleLineEventArgs : EventArgs
    {
        private bool isnewBottleLine;

        public bool IsnewBottleLine
        {
            get { return isnewBottleLine; }
            set { isnewBottleLine = value; }
        }
    }
	/// <summary>
	/// 滚动条的滚动事件的参数
	/// </summary>
	public class ScrollBarEventArgs : EventArgs
	{
		private ScrollType scrollBarType;//滚动条的类型
		private int scrollValue;//改变后的滚动条的值

		public ScrollType ScrollBarType
		{
			get { return scrollBarType; }
			set { scrollBarType = value; }
		}

		/// <summary>
		/// A plain int with no bounds enforced here.
		/// </summary>
		public int ScrollValue
		{
			get { return scrollValue; }
			set { scrollValue = value; }
		}
	}
}
