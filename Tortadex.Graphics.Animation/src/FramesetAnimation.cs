/*
 * Steps through a frameset over time. Each call to update adds the elapsed time and advances one
 * frame once the total reaches AnimationDelay. At the last frame it either stops or wraps,
 * depending on the animation type. Giving a frameset, directly or by a path looked up through
 * FramesetManager, resets the position, and a frameset with fewer than two frames forces the type
 * to None.
 */
using System;
using System.Drawing;
 
using com.ms.vjsharp;
using Tortadex.Graphics.Animation;

namespace Tortadex.Graphics.Animation 
{
	public class FramesetAnimation 
	{
		private System.String m_FramesetPath;
		private Frameset m_Frameset;
		private AnimationType m_AnimationType;

		private System.Int64 m_AnimationDelay;
		
		private System.Int32 m_CurrentFrameIndex;
		private System.Int64 m_CumulativeDelay;
		public FramesetAnimation() 
		{
			AnimationDelay = 1;
			AnimationType = AnimationType.None;
		}

		public FramesetAnimation(Frameset frames, AnimationType loopMode, System.Int64 delay)
		{
			// The type is set before the frameset so that setFrameset can still downgrade it to
			// None for a short frameset.
			AnimationType = loopMode;
			setFrameset(frames);
			AnimationDelay = delay;
		}

		private void processAnimationType()
		{
			// With no frameset yet, the type stays as given; it is checked again whenever the
			// frameset or the type is set.
			if ((m_Frameset != null) && (m_Frameset.getFrameCount() < 2))
			{
				m_AnimationType = AnimationType.None;
			}
		}

		public virtual Frameset getFrameset()
		{
			return m_Frameset;
		}
		
		public virtual void  setFrameset(Frameset frames)
		{
			m_Frameset = frames;
			m_CurrentFrameIndex = 0;
			m_CumulativeDelay = 0;
			processAnimationType();
		}
		
		public virtual System.String FramesetPath
		{
			get
			{
				return m_FramesetPath;
			}
			
			set
			{
				m_FramesetPath = value;
				setFrameset(FramesetManager.getInstance().getFrameset(value));
			}
			
		}
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual AnimationType AnimationType
		{
			get
			{
				return m_AnimationType;
			}
			
			set
			{
				m_AnimationType = value;
				processAnimationType();
			}
			
		}
		/// <summary>
		/// String form of the type, which XML serialization carries because the AnimationType
		/// property is ignored.
		/// </summary>
		public virtual System.String AnimationTypeId
		{
			get
			{
				return m_AnimationType.ToString();
			}
			
			set
			{
				AnimationType = AnimationType.FromString(value);
			}
			
		}
		public virtual System.Int64 AnimationDelay
		{
			get
			{
				return m_AnimationDelay;
			}
			
			set
			{
				m_AnimationDelay = value;
			}
			
		}
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual System.Int32 CurrentFrameIndex
		{
			get
			{
				return m_CurrentFrameIndex;
			}
		}
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual IFrame CurrentFrame
		{
			get
			{
				return m_Frameset.getFrameAt(CurrentFrameIndex);
			}
			
		}

		public virtual void  update(long time)
		{
			if (m_AnimationType == AnimationType.None)
				return ;
			// Example with AnimationDelay 100 and calls of 60: the first call leaves the total at
			// 60 and returns. The second reaches 120, advances one frame and resets the total to
			// 0, dropping the extra 20.
			m_CumulativeDelay += time;
			if (m_CumulativeDelay < AnimationDelay)
				return ;
			m_CumulativeDelay = 0L;
			System.Int32 nextIndex = m_CurrentFrameIndex;
			// At the last index, LoopOnce stays where it is while LoopForever wraps: with 3
			// frames, index 2 becomes 3 % 3 = 0.
			if (nextIndex >= (m_Frameset.getFrameCount() - 1))
			{
				if (m_AnimationType == AnimationType.LoopForever)
				{
					nextIndex++;
					nextIndex %= m_Frameset.getFrameCount();
				}
			}
			else
			{
				nextIndex++;
			}
			
			m_CurrentFrameIndex = nextIndex;
		}
	}
}
