/*
 * A Windows Forms panel that draws one frame of a Frameset at the panel's centre, optionally on
 * top of a background frame, and can overlay guide lines. m_CenterPoint is recomputed only on
 * Resize. m_BoundsRectangle is a cached copy of the current frame's image bounds relative to its
 * anchor, refreshed whenever the frame index or anchor changes. Mouse handlers edit the current
 * frame's anchor point in place, then refresh that cache and repaint. Ctrl-click moves the anchor;
 * left-drag shifts the image.
 */
namespace FramesetViewer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Tortadex.Graphics.Animation;
	using Tortadex.Graphics.Animation.GDI;
	
	/// <summary>
	/// This user control is used to host frame previews for the frame set viewer form.
	/// </summary>
	public class FramePanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		
		/* Fields */
		private Frameset m_Frames;
		private int m_CurrentFrameIndex;
		private Point m_CenterPoint;
		private Rectangle m_BoundsRectangle;
		private bool m_ShowGuides;
		/// <summary>
		/// Last seen cursor position, updated on every move so each drag step applies only the
		/// delta since the previous MouseMove.
		/// </summary>
		private Point m_OldMouse;
		
		private Frameset m_Background;
		
		private Pen m_PenGray;
		private Pen m_PenCyan;
		
		/* Properties */
		
		/// <summary>
		/// Gets and sets the Frames for this display panel.
		/// </summary>
		public Frameset Frames
		{
			get { return m_Frames; }
			set 
			{
				m_Frames = value; 
				// m_Frames must be assigned first, because setting CurrentFrame recomputes bounds
				// from the new frameset.
				CurrentFrame = 0;
				Invalidate();
			}
		}
		
		public Frameset BackgroundFrameset
		{
			get { return m_Background; }
			set
			{
				m_Background = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gets and sets the index of the current frame.
		/// </summary>
		public int CurrentFrame
		{
			get { return m_CurrentFrameIndex; }
			set 
			{ 
				m_CurrentFrameIndex = value;
				UpdateBoundsRectangle();
				Invalidate();
			}
		}
		
		public bool ShowGuides
		{
			get { return m_ShowGuides; }
			set 
			{ 
				m_ShowGuides = value; 
				Invalidate();
			}
		}
		
		public bool HasFrames
		{
			get { return ( ( Frames != null ) && ( Frames.getFrameCount() > 0 ) ); }
		}
		
		public bool HasBackgroundFrames
		{
			get { return ( (BackgroundFrameset != null ) && ( BackgroundFrameset.getFrameCount() > 0 ) ); }
		}
		
		#region Constructor/Destructor
		
		public FramePanel()
		{
			InitializeComponent();
			m_PenGray = new Pen( Color.Gray );
			m_PenCyan = new Pen( Color.Cyan );
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		
		#region GUI Initialization

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "FramePanel";
			this.Resize += new System.EventHandler(this.FramePanel_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FramePanel_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FramePanel_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FramePanel_MouseMove);
		}
		
		#endregion
		
		#region Event Handlers
		
		private void UpdateCenterPoint()
		{
			m_CenterPoint.X = this.Width / 2;
			m_CenterPoint.Y = this.Height / 2;
			Invalidate();
		}
		
		/// <summary>
		/// The image's top-left sits at minus the anchor, relative to the centre. With no frames,
		/// the previous bounds are kept unchanged.
		/// </summary>
		private void UpdateBoundsRectangle()
		{
			if( HasFrames )
			{
				GDIFrame frame = ( GDIFrame )Frames.getFrameAt( CurrentFrame );

				m_BoundsRectangle.X = -frame.getAnchorPoint().X;
				m_BoundsRectangle.Y = -frame.getAnchorPoint().Y;
				m_BoundsRectangle.Width = frame.getImageWidth();
				m_BoundsRectangle.Height = frame.getImageHeight();
			}
		}
		
		private void FramePanel_Paint( object sender, PaintEventArgs e )
		{
			if( HasFrames )
			{
				Graphics graphics = e.Graphics;
				GDIRenderParameters grp = new GDIRenderParameters( graphics );

				if( HasBackgroundFrames )
				{
					// The background cycles independently. Current frame 7 with 3 background
					// frames draws background frame 1.
					BackgroundFrameset.getFrameAt(CurrentFrame % BackgroundFrameset.getFrameCount()).Render( m_CenterPoint, grp );
				}
				
				IFrame currFrame = Frames.getFrameAt(CurrentFrame);
				currFrame.Render( m_CenterPoint, grp );
				
				if( m_ShowGuides )
				{
					graphics.DrawLine( m_PenGray, 0, m_CenterPoint.Y, this.Width, m_CenterPoint.Y );
					graphics.DrawLine( m_PenGray, m_CenterPoint.X, 0, m_CenterPoint.X, this.Height );

					// Left and top are pulled out by one, and Right/Bottom are already one past
					// the last pixel, so the cyan lines frame the image without covering it.
					// Example: centre (100,80), anchor (10,20), width 32 gives left 89 and right
					// 122, around pixels 90 to 121.
					int boundsLeft = m_CenterPoint.X + m_BoundsRectangle.Left - 1;
					int boundsTop = m_CenterPoint.Y + m_BoundsRectangle.Top - 1;
					int boundsRight = m_CenterPoint.X + m_BoundsRectangle.Right;
					int boundsBottom = m_CenterPoint.Y + m_BoundsRectangle.Bottom;

					graphics.DrawLine( m_PenCyan, boundsLeft, 0, boundsLeft, this.Height );
					graphics.DrawLine( m_PenCyan, 0, boundsTop, this.Width, boundsTop );
					graphics.DrawLine( m_PenCyan, boundsRight, 0, boundsRight, this.Height );
					graphics.DrawLine( m_PenCyan, 0, boundsBottom, this.Width, boundsBottom );
				}
			}
		}
		
		private void FramePanel_Resize(object sender, System.EventArgs e)
		{
			UpdateCenterPoint();
		}
		
		private void FramePanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( Frames == null )
			{
				return;
			}

			AbstractFrame frame = Frames.getFrameAt(CurrentFrame) as AbstractFrame;

			if( frame == null )
			{
				return;
			}

			// Only an exact Ctrl modifier counts. Ctrl plus Shift is ignored.
			if( Control.ModifierKeys == Keys.Control )
			{
				// This is the image pixel under the cursor. Making it the new anchor places that
				// pixel on the centre crosshair.
				int x = e.X - m_CenterPoint.X + Frames.getFrameAt(CurrentFrame).getAnchorPoint().X;
				int y = e.Y - m_CenterPoint.Y + Frames.getFrameAt(CurrentFrame).getAnchorPoint().Y;
				
				frame.setAnchorPoint( new Point( x, y ) );
			}
			
			// Runs on every mouse release, so bounds catch up even if no anchor changed here.
			UpdateBoundsRectangle();
			Invalidate();
		}
		
		private void FramePanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( Frames == null )
			{
				return;
			}

			AbstractFrame frame = Frames.getFrameAt(CurrentFrame) as AbstractFrame;

			if( frame == null )
			{
				return;
			}
			
			if( e.Button == MouseButtons.Left )
			{
				Point anchor = frame.getAnchorPoint();

				// The anchor moves opposite to the mouse, so the image follows the cursor.
				// Dragging 5 pixels right lowers anchor X by 5, shifting the drawn image right by
				// 5.
				anchor.Offset( m_OldMouse.X - e.X, m_OldMouse.Y - e.Y );

				frame.setAnchorPoint( anchor );
				UpdateBoundsRectangle();
				Invalidate();
			}

			m_OldMouse.X = e.X;
			m_OldMouse.Y = e.Y;
		}
		#endregion
	}
}
