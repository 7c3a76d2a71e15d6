/*
 * Ordered list of frames that frameset providers fill and FramesetAnimation reads by index.
 */
using System.Drawing;
 
using com.ms.vjsharp;
using Tortadex.Graphics.Animation;
 
namespace Tortadex.Graphics.Animation 
{
	/// <summary>
	/// A class to hold frames, and to find a frame in the list
	/// </summary>
	public class Frameset 
	{
		private System.Collections.IList m_FrameList;

		public Frameset() 
		{
			m_FrameList = new System.Collections.ArrayList();
		}
		
		public virtual int getFrameCount()
		{
			return m_FrameList.Count;
		}
		
		public virtual int addFrame(IFrame frame)
		{
			m_FrameList.Add(frame);
			// Returns the new count, which is one more than the index of the frame just added.
			return getFrameCount();
		}
		
		public virtual int addFrame(Bitmap img, Point anchor)
		{
			// This requires a factory installed in AnimationFactory, and the frame is added
			// whatever initialize returns.
			IFrame newFrame = AnimationFactory.getInstance().makeBlankFrame();
			newFrame.initialize(anchor, img);
			return addFrame(newFrame);
		}
		
		public virtual IFrame getFrameAt(int index)
		{
			return (IFrame)m_FrameList[index];
		}
	}
}
