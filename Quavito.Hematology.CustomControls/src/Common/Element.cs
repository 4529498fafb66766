/*
 * Describes how one visual element is drawn: a texture index with its source rectangle, a font
 * index with its text format, and a BlendColor for each of texture and font. The SetTexture and
 * SetFont overloads fill these fields, and the short overloads default to Dialog.WhiteColorValue.
 * Refresh puts both colors back to a fixed state, and the typed Clone makes a copy whose colors do
 * not share objects with the source.
 */
using System;
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace Quavito.Hematology.CustomControls.Common
{
	public class Element : ICloneable
	{
		BlendColor txtColor;
		BlendColor fntColor;
		uint textIndex;
		uint fontIndx;
		DrawTextFormat format;
		Rectangle rect;

		public Element()
		{
			txtColor = new BlendColor();
			fntColor = new BlendColor();
		}

		public uint TextureIndex
		{
			get
			{
				return textIndex;
			}
			set
			{
				textIndex = value;
			}
		}

		public uint FontIndex
		{
			get
			{
				return fontIndx;
			}
			set
			{
				fontIndx = value;
			}
		}

		public DrawTextFormat TextFormat
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		public Rectangle TextureRect
		{
			get
			{
				return rect;
			}
			set
			{
				rect = value;
			}
		}

		public BlendColor TextureColor
		{
			get
			{
				return txtColor;
			}
			set
			{
				txtColor = value;
			}
		}

		public BlendColor FontColor
		{
			get
			{
				return fntColor;
			}
			set
			{
				fntColor = value;
			}
		}

		/// <summary>
		/// Initializes the existing TextureColor object in place instead of replacing it, so any
		/// holder of that BlendColor sees the new default.
		/// </summary>
		public void SetTexture(uint tex, Rectangle texRect, ColorValue defaultTextureColor)
		{
			TextureIndex = tex;
			TextureRect = texRect;
			TextureColor.Initialize(defaultTextureColor);
		}

		public void SetTexture(uint tex, Rectangle texRect)
		{
			SetTexture(tex, texRect, Dialog.WhiteColorValue);
		}

		public void SetFont(uint font, ColorValue defaultFontColor, DrawTextFormat textformat)
		{
			FontIndex = font;
			TextFormat = textformat;
			FontColor.Initialize(defaultFontColor);
		}

		/// <summary>
		/// Defaults to white text centered both vertically and horizontally.
		/// </summary>
		public void SetFont(uint font)
		{
			SetFont(font, Dialog.WhiteColorValue, DrawTextFormat.VerticalCenter | DrawTextFormat.Center);
		}

		/// <summary>
		/// Sets each color's Current to the entry at index 2 of its States, so a non-null States
		/// must hold at least three entries; a color with null States is left unchanged.
		/// </summary>
		public void Refresh()
		{
			if (TextureColor.States != null)
			{
				TextureColor.Current = TextureColor.States[2];
			}
			if (FontColor.States != null)
			{
				FontColor.Current = FontColor.States[2];
			}
		}

		public Element Clone()
		{
			// Colors are copied through BlendColor.Clone, while the index, format and rectangle
			// values are copied directly.
			return new Element()
			{
				TextureIndex = this.TextureIndex,
				FontIndex = this.FontIndex,
				TextFormat = this.TextFormat,
				TextureRect = this.TextureRect,
				TextureColor = this.TextureColor.Clone(),
				FontColor = this.FontColor.Clone()
			};
		}

		#region ICloneable 成员
		
		/// <summary>
		/// Calls made through ICloneable throw NotSupportedException, so callers must use the typed
		/// Clone.
		/// </summary>
		object ICloneable.Clone()
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
