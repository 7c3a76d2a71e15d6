using System;
using System.Drawing;
using System.Windows.Forms;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	/// <summary>
	/// An implementation of AbstractComponent which sits at the top of the UI tree
	/// (and which fills the entire parent UI object -- in Tortadex, this is usually a LWindow)
	/// </summary>
	public class RootComponent : AbstractComponent
	{
		bool mListeningForEvents = false;
		Control mParentControl;
		
		/// <summary>
		/// Creates a new RootComponent, which is the top level of the UI tree.
		/// </summary>
		/// <param name="parent">The containing UI object; an LWindow is typical</param>
		public RootComponent(Control parent)
		{
			// The parent is held for the whole lifetime of this component and is used for sizing
			// and event hookup.
			mParentControl = parent;
			// Location stays at (0,0), so the control's client mouse coordinates can be passed to
			// FindChildAt unchanged.
			UpdateBounds();
		}

		/// <summary>
		/// Gets and sets whether this RootComponent is listening for the events which currently
		/// affect it.  Currently, this will cause the RootComponent to follow the control's SizeChanged
		/// events and to add itself to the control's list of MouseUp receivers, so that <see cref="AbstractComponent.Click"/>
		/// is triggered if necessary.
		/// </summary>
		public bool IsListeningForEvents
		{
			get
			{
				return mListeningForEvents;
			}
			set
			{
				if (value)
				{
					// This guard keeps the handlers from being attached twice when true is
					// assigned repeatedly.
					if (!IsListeningForEvents)
					{
						mListeningForEvents = true;
						mParentControl.SizeChanged += new EventHandler(mParentControl_SizeChanged);
						mParentControl.MouseUp += new MouseEventHandler(mParentControl_MouseUp);
					}
				}
				else
				{
					if (IsListeningForEvents)
					{
						mListeningForEvents = false;
						// A fresh delegate for the same instance and method compares equal, so
						// this detaches the handler added above.
						mParentControl.SizeChanged -= new EventHandler(mParentControl_SizeChanged);
						mParentControl.MouseUp -= new MouseEventHandler(mParentControl_MouseUp);
					}
				}
			}
		}

		/// <summary>
		/// Gets the Control which this UI object parents.
		/// </summary>
		public Control ParentControl { get { return mParentControl; } }

		/// <summary>
		/// A convenience method to update the bounds of this RootComponent to match the 
		/// parent control.
		/// </summary>
		private void UpdateBounds()
		{
			this.Location = new Point(0, 0);
			this.Size = mParentControl.Size;
		}

		/// <summary>
		/// A private event handler which monitors the SizeChanged event on mParentControl
		/// and updates the RootComponent's Bounds appropriately.
		/// </summary>
		private void mParentControl_SizeChanged(object sender, EventArgs e)
		{
			UpdateBounds();
		}

		/// <summary>
		/// A private event handler which detects mouse clicks for anything in the tree.  It will 
		/// dispatch the click to the component found at the clicked position.
		/// </summary>
		private void mParentControl_MouseUp(object sender, MouseEventArgs e)
		{
			// If no child is hit and this root is visible, the root itself receives the click.
			AbstractComponent clickedComponent = FindChildAt(new Point(e.X, e.Y));
			if (clickedComponent != null)
				clickedComponent.OnClick();
		}

		/// <summary>
		/// There's nothing to RootComponent, really.
		/// </summary>
		protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters) {  }
	}
}
