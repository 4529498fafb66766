/*
 * Carries layout settings for a histogram picture: overall width and height, separate axis scale
 * distances for the RBC and PLT axes, half widths for one-, two- and three-digit numbers, a
 * vertical scale adjustment, the histogram's own width, and a line width and font size. Each
 * property reads or writes its field directly with no validation, so numeric fields start at zero
 * and string fields start as null.
 */
using System;

namespace PrintPlatform.TemplateConverter
{
	public class HistPicInfo
	{
		private Int32 width;
		private Int32 height;

		private double rbcAxisScaleDis;
		private double pltAxisScaleDis;
		/// <summary>
		/// The three half widths are kept as strings, not numbers, so any reader must parse them;
		/// nothing here checks their content.
		/// </summary>
		private string oneNumHalfWidth; //1位数字的一半宽度
		private string twoNumHalfWidth; //2位数字的一半宽度
		private string threeNumHalfWidth; //3位数字的一半宽度
		private Int32 scaleAdjustY;
		private Int32 histWidth;

		private double lineWidth;
		private double fontSize;

		public Int32 Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}
		public Int32 Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public double RbcAxisScaleDis
		{
			get
			{
				return rbcAxisScaleDis;
			}
			set
			{
				rbcAxisScaleDis = value;
			}
		}

		public double PltAxisScaleDis
		{
			get
			{
				return pltAxisScaleDis;
			}
			set
			{
				pltAxisScaleDis = value;
			}
		}

		public string OneNumHalfWidth
		{
			get
			{
				return oneNumHalfWidth;
			}
			set
			{
				oneNumHalfWidth = value;
			}
		}

		public string TwoNumHalfWidth
		{
			get
			{
				return twoNumHalfWidth;
			}
			set
			{
				twoNumHalfWidth = value;
			}
		}

		public string ThreeNumHalfWidth
		{
			get
			{
				return threeNumHalfWidth;
			}
			set
			{
				threeNumHalfWidth = value;
			}
		}

		public Int32 ScaleAdjustY
		{
			get
			{
				return scaleAdjustY;
			}
			set
			{
				scaleAdjustY = value;
			}
		}

		public Int32 HistWidth
		{
			get
			{
				return histWidth;
			}
			set
			{
				histWidth = value;
			}
		}

		public double LineWidth
		{
			get
			{
				return lineWidth;
			}
			set
			{
				lineWidth = value;
			}
		}

		public double FontSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}
	}
}
