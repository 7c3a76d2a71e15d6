using System;
using System.Collections;
using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	/// <summary>
	/// Different modes of layout for a ComponentGrid.
	/// </summary>
	public enum Layout
	{
		/// <summary>
		/// Children are lined up in a horizontal row.
		/// </summary>
		Row,
		/// <summary>
		/// Children are lined up in a vertical column.
		/// </summary>
		Column
	};

	/// <summary>
	/// A delegate method for events which send a sender and a target component.
	/// </summary>
	public delegate void ChildCallback(AbstractComponent sender, AbstractComponent child);
	/// <summary>
	/// A delegate method for events which just send the sender.
	/// </summary>
	public delegate void ClickCallback(AbstractComponent sender);
	/// <summary>
	/// A delegate method for events which should send the sender and a Size (eg, the previous size of the component which is sending the event).
	/// </summary>
	public delegate void ResizedCallback(AbstractComponent sender, Size oldSize);


	/// <summary>
	/// An interactive portion of the UI, which understands inheriting from AbstractComponent.
	/// </summary>
	public abstract class AbstractComponent : AbstractRenderable
	{
		/// <summary>
		/// Raised by OnClick after Clicked has run, so subclass behaviour always precedes external
		/// handlers.
		/// </summary>
		public event ClickCallback Click;
		/// <summary>
		/// A method which sends out an event that the Component was clicked.  For implementing
		/// more complex components, do not use this: use <see cref="Clicked"/> instead.
		/// </summary>
		public void OnClick() { Clicked(); if (Click != null) Click(this); }

		/// <summary>
		/// By default, a Component does nothing on being clicked.  Override this method to 
		/// add significance.
		/// </summary>
		public virtual void Clicked() { }

		/// <summary>
		/// Raised only by AddChild and RemoveChild when the list actually changes; other edits to
		/// Children raise nothing.
		/// </summary>
		public event ChildCallback ChildrenChanged;
		/// <summary>
		/// A method which is used to send an event that a child has been added or removed,
		/// or that the Children collection has been somehow otherwise changed.
		/// </summary>
		/// <param name="child">The Component which was added or removed.</param>
		public void OnChildrenChanged(AbstractComponent child) { if (ChildrenChanged != null) ChildrenChanged(this, child); }

		/// <summary>
		/// Raised on every Size assignment, even when the new size equals the old one.
		/// </summary>
		public event ResizedCallback Resized;
		public void OnResized(Size oldSize) { if (Resized != null) Resized(this, oldSize); }


		/// <summary>
		/// Defaults to false, so a new component is neither drawn nor hit by FindChildAt until
		/// IsVisible is set.
		/// </summary>
		bool mIsVisible;
		Rectangle mBounds;
		IList mChildren = new ArrayList();

		/// <summary>
		/// Gets and sets whether a Component is visible.  A invisible Component will not appear, and all of
		/// its children will be ignored.
		/// </summary>
		public bool IsVisible { get { return mIsVisible; } set { mIsVisible = value; } }
		
		/// <summary>
		/// Gets and sets the Location of a component.  Modifying this will not change the location of any child Components.
		/// </summary>
		public Point Location { get { return mBounds.Location; } set { mBounds.Location = value; } }

		/// <summary>
		/// Gets and sets the Size of a component.  Raises an OnResized event.
		/// </summary>
		public Size Size { get { return mBounds.Size; } set { Size oldSize = mBounds.Size; mBounds.Size = value; OnResized(oldSize); } }
		/// <summary>
		/// Gets the rectangular bounds of the component (its location relative to the parent, and its size).
		/// </summary>
		public Rectangle Bounds { get { return mBounds; } }

		/// <summary>
		/// Gets the child component list.
		/// </summary>
		public IList Children { get { return mChildren; } }

		/// <summary>
		/// Adds a child component to this component, and raises an OnChildrenChanged event (if
		/// the child hadn't already been added).
		/// </summary>
		/// <param name="child">The Component to be added as a child.</param>
		public void AddChild(AbstractComponent child) { if (!mChildren.Contains(child)) { mChildren.Add(child); OnChildrenChanged(child); } }
		/// <summary>
		/// Removes a child component from this component, and raises an OnChildrenChanged event (if
		/// the Component was in the Children array).
		/// </summary>
		/// <param name="child">The child to be removed</param>
		public void RemoveChild(AbstractComponent child) { if (mChildren.Contains(child)) { mChildren.Remove(child); OnChildrenChanged(child); } }

		/// <summary>
		/// Finds a child or subchild of this component at a particular location.  Inheritors should not
		/// override this method to change it; they should override <see cref="RenderSelf"/>.
		/// </summary>
		/// <param name="position">The position relative to the parent's top left corner</param>
		/// <returns>A descendent of this Component which is (recursively) at that position, or
		/// null if there is no such Component.</returns>
		public AbstractComponent FindChildAt(Point position)
		{
			AbstractComponent childComponent = null;
			// position is in the parent's coordinates, so it is tested against Bounds, which also
			// holds the parent-relative location. An invisible component's children are ignored.
			if (!IsVisible || !mBounds.Contains(position))
				return null;
			
			// Convert to this component's own coordinates before asking the children, whose Bounds
			// are relative to this component.
			position.Offset(-Location.X, -Location.Y);
			// Search from last to first because later children are drawn on top, so the topmost
			// hit wins.
			for (int i = Children.Count - 1; i >= 0; --i)
			{
				AbstractComponent c = (AbstractComponent) Children[i];
				childComponent = c.FindChildAt(position);
				if (childComponent != null)
					break;
			}
			position.Offset(Location.X, Location.Y);

			// With no hit child the component, visible by now, catches the point itself.
			if (childComponent == null)
				return this;
			return childComponent;
		}

		public override Size GetSize()
		{
			return Size;
		}

		public override void Render(Rectangle coordinates, IRenderParameters parameters)
		{
			// An invisible component skips itself and its whole subtree.
			if (IsVisible)
			{
				// coordinates is a copy, so shifting it only positions this subtree and its
				// children render relative to this origin.
				coordinates.Offset(Location.X, Location.Y);

				// Self is drawn before the children so the children appear on top of it.
				RenderSelf(coordinates, parameters);

				foreach (AbstractComponent c in mChildren)
				{
					c.Render(coordinates, parameters);
				}

				coordinates.Offset(-Location.X, -Location.Y);
			}
		}
		
		/// <summary>
		/// An abstract method of each subclass of the Component to draw itself, at the coordinates designated by 
		/// the coordinates parameter.  This must be overridden.
		/// </summary>
		/// <param name="coordinates">The location at which to draw</param>
		/// <param name="parameters">The current IRenderParameters, provided by a LGameHost (usually a LWindow)</param>
		protected abstract void RenderSelf(Rectangle coordinates, IRenderParameters parameters);
	}
}
