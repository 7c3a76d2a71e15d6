/*
 * Carries the GDI+ Graphics that GDI renderables draw on. It is fixed at construction because its
 * setter is private.
 */
using System.Drawing;
 
using com.ms.vjsharp;
using Tortadex.Graphics.Animation;
 
namespace Tortadex.Graphics.Animation.GDI 
{
	public class GDIRenderParameters : IRenderParameters
	{
		private System.Drawing.Graphics m_GraphicsContext;
		
		public GDIRenderParameters(System.Drawing.Graphics context)
		{
			setGraphics(context);
		}
		
		public virtual System.Drawing.Graphics getGraphics()
		{
			return m_GraphicsContext;
		}
		
		private void  setGraphics(System.Drawing.Graphics g)
		{
			m_GraphicsContext = g;
		}
	}
}
