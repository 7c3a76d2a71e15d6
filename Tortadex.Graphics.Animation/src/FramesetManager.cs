/*
 * Process-wide cache of framesets keyed by id. getFrameset loads a missing id from the image
 * directory through a frameset provider and stores it, so later requests share the same Frameset.
 * The Pazera sheet reader is the default provider unless it is replaced.
 */
using System;
using System.Drawing;
 
using com.ms.vjsharp;
using Tortadex.Resources;
 
namespace Tortadex.Graphics.Animation 
{
	public class FramesetManager 
	{
		private static readonly FramesetManager mg_Instance = new FramesetManager();
		private System.Collections.IDictionary m_Framesets;
		private IFramesetProvider m_DefaultFramesetProvider;

		private FramesetManager() 
		{
			m_Framesets = new System.Collections.Hashtable();
			m_DefaultFramesetProvider = new PazeraFramesetProvider();
		}
		
		public static FramesetManager getInstance()
		{
			return mg_Instance;
		}

		public virtual void setDefaultFramesetProvider(
			IFramesetProvider provider)
		{
			m_DefaultFramesetProvider = provider;
		}
			
		public virtual Frameset getFrameset(System.String id)
		{
			if (!m_Framesets.Contains(id))
				loadFramesetFromId(id, null);
			return (Frameset) m_Framesets[id];
		}
		
		public virtual void addFrameset(System.String id, Frameset frameset)
		{
			// Hashtable.Add throws for an id that is already present, so loading an id that is
			// already cached fails at this step.
			m_Framesets.Add(id, frameset);
		}
		
		public virtual void  loadFramesetFromId(System.String id, IFramesetProvider provider)
		{
			loadFramesetFromFile(pathForId(id), id, provider);
		}
		
		/// <summary>
		/// The id is appended to the image path, so it must carry any separator and extension;
		/// backslashes in it become slashes, which every system takes.
		/// </summary>
		private System.String pathForId(System.String id)
		{
			return ResourceManager.Instance.ImagePath + id.Replace('\\', '/');
		}
		
		public virtual void  loadFramesetFromFile(System.String filename, System.String id, IFramesetProvider provider)
		{
			if (provider == null)
			{
				provider = m_DefaultFramesetProvider;
			}
			Frameset frameset = new Frameset();
			// The provider must copy out whatever it keeps, because the sheet is disposed right
			// after filling.
			Bitmap sheet = (Bitmap) Image.FromFile(filename);
			provider.fillFrameset(frameset, sheet);
			sheet.Dispose();
			addFrameset(id, frameset);
		}
		
		public virtual Bitmap loadImageFromId(System.String id)
		{
			// Nothing is cached here: each call opens a new bitmap, which the caller owns.
			return (Bitmap) Image.FromFile(pathForId(id));
		}
	}
}
