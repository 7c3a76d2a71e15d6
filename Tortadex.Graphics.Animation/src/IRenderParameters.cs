namespace Tortadex.Graphics.Animation
{
	/// <summary>
	/// What a renderer hands to Render: each drawing back end (GDI, ...) carries its own surface.
	/// </summary>
	public interface IRenderParameters
	{
	}
}
