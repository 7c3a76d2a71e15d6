using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	/// <summary>
	/// A basic implementation of <see cref="AbstractComponent"/> which renders text.
	/// </summary>
	public class Label : AbstractComponent
	{
		AbstractText mText;

		/// <summary>
		/// Creates a new Label with a certain text, in black and the default font (Serif, 12pt).
		/// </summary>
		/// <param name="text">The text of the Label.</param>
		public Label(string text) : this(text, Color.Black) { }
		/// <summary>
		/// Creates a new Label with a certain text, color, and the default font (Serif, 12pt).
		/// </summary>
		/// <param name="text">The text of the Label.</param>
		/// <param name="c">The color of the Label.</param>
		public Label(string text, Color c) : this(text, c, new Font(FontFamily.GenericSerif.Name, 12)) { }

		/// <summary>
		/// Creates a new Label with a certain text, font, and color.
		/// </summary>
		/// <param name="text">The text of the Label.</param>
		/// <param name="c">The color of the Label.</param>
		/// <param name="f">The font of the Label.</param>
		public Label(string text, Color c, Font f)
		{
			// The text is built once here; Text has no setter, so a Label's content never changes
			// after construction.
			mText = AnimationFactory.getInstance().makeText(text, c, f);
			// Size is measured once here, so a ComponentGrid parent can lay the Label out as soon
			// as it is added.
			this.Size = mText.GetSize();
		}

		/// <summary>
		/// Gets the text of the Label.
		/// </summary>
		public string Text { get { return mText.GetText(); } }

		/// <summary>
		/// Draws the text to its Bounds.
		/// </summary>
		protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters)
		{
			mText.Render(coordinates, parameters);
		}
	}
}
