/*
 * Base class for drawable text that holds a string, a colour and a font. The full constructor and
 * every setter call the subclass's UpdateText, so the subclass can rebuild whatever it draws. Size
 * is measured on a shared one-pixel surface instead of on the surface being drawn to.
 */
using System;
using System.Drawing;
 
using com.ms.vjsharp;
using Tortadex.Graphics.Animation;
 
namespace Tortadex.Graphics.Animation
{
	public abstract class AbstractText : AbstractRenderable
	{
		/// <summary>
		/// A surface of its own, used only to measure text.
		/// </summary>
		public static readonly System.Drawing.Graphics DefaultGraphics = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
		
		private System.String mText;
		private Color mColor;
		private Font mFont;
		
		/// <summary>
		/// Through this chain of constructors, the defaults are empty text, black, and 12-point
		/// generic sans serif.
		/// </summary>
		public AbstractText() : this("")
		{
		}
		
		public AbstractText(System.String text) : this(text, Color.Black)
		{
		}
		
		public AbstractText(System.String text, Color c) : this(text, c, 
			new Font(FontFamily.GenericSansSerif.Name, 12))
		{
		}
		
		public AbstractText(System.String text, Color c, Font f)
		{
			mText = text;
			mColor = c;
			mFont = f;
			// UpdateText is virtual and runs here, in the base constructor, before any subclass
			// constructor body runs. An override therefore cannot rely on fields that such a body
			// sets.
			UpdateText();
		}
		
		public abstract void  UpdateText();

		public abstract override void  Render(Rectangle destination, IRenderParameters parameters);
		
		public virtual System.String GetText()
		{
			return mText;
		}
		
		public virtual void  SetText(System.String text)
		{
			mText = text;
			UpdateText();
		}
		
		public virtual Color GetColor()
		{
			return mColor;
		}
		
		public virtual void  SetColor(Color color)
		{
			mColor = color;
			UpdateText();
		}
		
		public virtual Font GetFont()
		{
			return mFont;
		}
		
		public virtual void  SetFont(Font font)
		{
			mFont = font;
			UpdateText();
		}
		
		public override Size GetSize()
		{
			SizeF sizeF = DefaultGraphics.MeasureString(GetText(), GetFont());
			return new Size(com.ms.vjsharp.util.Utilities.floatToInt(sizeF.Width), com.ms.vjsharp.util.Utilities.floatToInt(
				sizeF.Height));
		}
	}
}
