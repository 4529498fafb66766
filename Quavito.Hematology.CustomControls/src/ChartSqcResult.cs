/*
 * Holds one parameter's Sqc results for charting and the draw points grouped by date. SqcResult
 * stores the name, formats, mean, SD, CV, a display range and an array of OneSqcResult entries
 * given at construction, and exposes them read-only. GetNoRepeatDate derives the distinct calendar
 * days those entries fall on. SqcDrawPoints pairs one date with an array of OneSqcDrawPoint
 * values.
 */
#region add namespaces
using System;
using System.Collections.Generic;
using System.Linq;
#endregion
namespace Quavito.Hematology.CustomControls
{
	#region Define SqcResult class
	/// <summary>
	/// Store a sqc result
	/// </summary>
	public class SqcResult
	{
		private string paramName;
		private string paramFormat;
		private string valueFormat;
		private string cvformat;
		private double mean;
		private double sd;
		private double cv;
        private double displayRangeHigh;
        private double displayRangeLow;
		private OneSqcResult[] resultArr;

		/// <summary>
		/// This overload leaves paramFormat null, so ParamFormat returns null for objects built
		/// with it. The other fields are stored as passed, with no check that rangeLow is below
		/// rangeHigh.
		/// </summary>
		public SqcResult(string name, string unitFormat,string cvfmt,
			double qcmean,double oneSD,double qccv, double rangeHigh, double rangeLow, OneSqcResult[] valueArr)
		{
			this.paramName = name;
			this.valueFormat = unitFormat;
			this.cvformat = cvfmt;
			this.mean = qcmean;
			this.sd = oneSD;
			this.cv = qccv;
            this.displayRangeHigh = rangeHigh;
            this.displayRangeLow = rangeLow;
			this.resultArr = valueArr;
		}
        public SqcResult(string name, string paramFormat,string unitFormat, string cvfmt,
   double qcmean, double oneSD, double qccv, double rangeHigh, double rangeLow, OneSqcResult[] valueArr)
        {
            this.paramName = name;
            this.paramFormat = paramFormat;
            this.valueFormat = unitFormat;
            this.cvformat = cvfmt;
            this.mean = qcmean;
            this.sd = oneSD;
            this.cv = qccv;
            this.displayRangeHigh = rangeHigh;
            this.displayRangeLow = rangeLow;
            this.resultArr = valueArr;
        }

        public string ParamName
        {
            get
            {
                return this.paramName;
            }
        }

        public string ParamFormat
        {
            get
            {
                return this.paramFormat;
            }
        }

        public string ValueFormat
		{
			get
			{
				return this.valueFormat;
			}
		}

		public string Cvformat
		{
			get
			{
				return this.cvformat;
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

		public double CV
		{
			get
			{
				return this.cv;
			}
		}

		public OneSqcResult[] GetSqcResult()
		{
			return this.resultArr;
		}

        public double DisplayRangeHigh
        {
            get { return displayRangeHigh; }
        }
        public double DisplayRangeLow
        {
            get { return displayRangeLow; }
        }

		/// <summary>
		/// Each entry's SqcDate is cut to its Date part before Distinct, so two results on the same
		/// day at 08:00 and 17:30 yield a single entry at midnight of that day.
		/// </summary>
		public List<DateTime> GetNoRepeatDate()
		{
            List<DateTime> listReturn = new List<DateTime>();
            // A null result array gives an empty list rather than null, so callers can iterate the
            // result without a null check.
            if (resultArr != null)
            {
                var query = (from r in resultArr
                             select r.SqcDate.Date).Distinct();
                listReturn = query.ToList();
            }

		    return listReturn;
		}

	}
	#endregion

	#region Define SqcDrawPoints class
	/// <summary>
	/// Store sqc draw points
	/// </summary>
	public class SqcDrawPoints
	{
		/// <summary>
		/// The array is stored by reference and set only through the constructor, while SqcDate can
		/// be reassigned later without touching the points.
		/// </summary>
		private DateTime sqcDate;
		private OneSqcDrawPoint[] sqcDrawPointArr;

		/// <summary>
		/// construct function
		/// </summary>
		public SqcDrawPoints(DateTime date, OneSqcDrawPoint[] pointArr)
		{
			this.sqcDate = date;
			this.sqcDrawPointArr = pointArr;
		}

		public DateTime SqcDate
		{
			get { return sqcDate; }
			set { sqcDate = value; }
		}

		public OneSqcDrawPoint[] GetDrawPointArr()
		{
			return this.sqcDrawPointArr;
		}
	}
	#endregion
}
