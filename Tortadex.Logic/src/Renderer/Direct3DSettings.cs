using System.Windows.Forms;

namespace Tortadex.Renderer
{
	/// <summary>
	/// Settings of the display; ParentWindow is the game's window, which the UI follows.
	/// </summary>
	public class Direct3DSettings
	{
		private static Direct3DSettings mg_Instance = new Direct3DSettings();

		private Control m_ParentWindow;

		public static Direct3DSettings Instance
		{
			get { return mg_Instance; }
		}

		public Control ParentWindow
		{
			get { return m_ParentWindow; }
			set { m_ParentWindow = value; }
		}
	}
}
