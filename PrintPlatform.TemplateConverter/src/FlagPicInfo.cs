/*
 * Carries four settings for a flag picture, an integer width and height plus a line width and font
 * size as doubles; each property reads or writes its field directly, with no checks.
 */
using System;

namespace PrintPlatform.TemplateConverter
{
	public class FlagPicInfo
	{
		private Int32 width;
		private Int32 height;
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
