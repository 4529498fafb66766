/*
 * Carries layout settings for a scatter picture: overall width and height, a separate scatter
 * width, and a line width and font size; each property reads or writes its field directly with no
 * checks, so every value starts at zero.
 */
using System;

namespace PrintPlatform.TemplateConverter
{
	public class ScatterPicInfo
	{
		private int width;
		private int height;

		private int scatterWidth;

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

		public Int32 ScatterWidth
		{
			get
			{
				return scatterWidth;
			}
			set
			{
				scatterWidth = value;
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
