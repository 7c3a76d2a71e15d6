using Tortadex.Logic.Physics;
using Tortadex.Graphics.Animation;
using Tortadex.Resources;
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace Tortadex.Logic
{    
    /// <summary>
    /// Represents one background in a level; has images and a parallax factor.
    /// </summary>
    public class LevelBackground : IComparable
    {
        /// <summary>
        /// Rows and Columns start at 1, so a background is drawn untiled until either is set to 2
        /// or more.
        /// </summary>
        private FramesetAnimation mBackgroundAnimation;

        private int mRows = 1, mColumns = 1;
        private double mParallaxFactor;

        private IRenderable mActualRenderable;

        /// <summary>
        /// Gets or sets the frameset animation for this background
        /// </summary>
        public FramesetAnimation Animation
        {
            // Each setter rebuilds the renderable; Rows or Columns set before the animation take
            // effect when it is set.
            get { return this.mBackgroundAnimation; }
            set
            {
                this.mBackgroundAnimation = value;
                this.UpdateActualRenderable();
            }
        }

        /// <summary>
        /// Gets or sets the number of rows that this background is to be drawn on
        /// </summary>
        public int Rows
        {
            get { return this.mRows; }
            set
            {
                this.mRows = value;
                this.UpdateActualRenderable();
            }
        }

        /// <summary>
        /// Gets or sets the number of columns that this background is to be drawn on
        /// </summary>
        public int Columns
        {
            get { return this.mColumns; }
            set
            {
                this.mColumns = value;
                this.UpdateActualRenderable();
            }
        }

        /// <summary>
        /// Gets or sets the parallax factor of this background.
        /// </summary>
        /// <remarks>
        /// A value of 1.0 means that as the coordinate system moves to the right or left
        /// 1 pixel, the level's offset will adjust by 1 pixel.
        /// A value of 2.0 means that as the coordinate system moves to the right or left
        /// 1 pixel, the level's offset will adjust by 2 pixels.
        /// A value of 0.5 means that as the coordinate system moves to the right or left
        /// 1 pixel, the level's offset will adjust by 0.5 pixels.
        /// A value of 0.0 means that as the coordinate system moves to the right or left
        /// 1 pixel, the level's offset will remain the same.
        /// </remarks>
        public double ParallaxFactor
        {
            get { return this.mParallaxFactor; }
            set { this.mParallaxFactor = value; }
        }

        /// <summary>
        /// Gets the location of the center of this background.
        /// </summary>
        /// <remarks>
        /// Because other classes modify actor locations simply by returning
        /// a relative offset to a location (like center), this member is
        /// read-only. 
        /// </remarks>
        [XmlIgnore] public Physics.Point BackgroundCenter
        {
            get
            {
                // Integer division of the size, so odd widths round the centre down. For example,
                // a width of 801 gives x 400.
                Physics.Point result = new Physics.Point(this.BackgroundRenderable.GetSize().Width / 2,
                                         this.BackgroundRenderable.GetSize().Height / 2,
                                         0.0f);

                return result;
            }
        }

        /// <summary>
        /// Gets the IRenderable that should be rendered for this background.
        /// </summary>
        [XmlIgnore] public IRenderable BackgroundRenderable
        {
            get { return this.mActualRenderable; }
        }

        /// <summary>
        /// Sets the background image list and animation type for this background.
        /// </summary>
        /// <param name="id">The key of the AnimationImageList to use, or path of an animation file.</param>
        /// <param name="t">The AnimationType of this background.</param>
        /// <param name="delay">The delay in ms between animation changes, if this
        /// background does not loop forever.</param>
        public void SetAnimation(string id, AnimationType t, int delay)
        {
            FramesetAnimation fr = new FramesetAnimation();
            fr.FramesetPath = id;
            fr.AnimationType = t;
            fr.AnimationDelay = delay;

            // The Animation setter already rebuilds the renderable, so the call after it repeats
            // that work.
            this.Animation = fr;
            this.UpdateActualRenderable();
        }

        /// <summary>
        /// Compares one LevelBackground to another, by checking their parallax factors.
        /// </summary>
        /// <param name="obj">The unknown object to compare to</param>
        /// <returns>An int signifying whether this object is (less than, equal to,
        /// or greater than) the obj parameter.</returns>
        public int CompareTo(object obj)
        {
            if (obj is LevelBackground)
            {
                LevelBackground b = (LevelBackground)obj;
                // Sorting backgrounds orders them by parallax factor, lowest first.
                return this.ParallaxFactor.CompareTo(b.ParallaxFactor);
            }

            // Don't know how to compare... throw an exception
            throw new ArgumentException("obj is not a LevelBackground", "obj");
        }

        /// <summary>
        /// Updates this background's animation, if neccecary.
        /// </summary>
        /// <param name="time">The current time, in milliseconds since epoch.</param>
        public void UpdateAnimation(long time)
        {
            // The renderable is only rebuilt when the visible frame index changes, not on every
            // update.
            int origFrame = this.mBackgroundAnimation.CurrentFrameIndex;
            this.mBackgroundAnimation.update(time);

            if (this.mBackgroundAnimation.CurrentFrameIndex != origFrame)
                this.UpdateActualRenderable();
        }

        /// <summary>
        /// Updates the actual, renderable IRenderable for this level background.
        /// </summary>
        /// <remarks>
        /// This method changes the mActualRenderable member to either use the
        /// animation or a TiledFrame, depending on whether or not this background
        /// should be tiled.
        /// </remarks>
        private void UpdateActualRenderable()
        {
            if (this.Animation == null)
                return;

            // A 1x1 layout draws the frame directly; anything larger wraps it in a TiledFrame with
            // columns as width and rows as height.
            if (this.Rows < 2 && this.Columns < 2)
                this.mActualRenderable = this.Animation.CurrentFrame;
            else
            {
                TiledFrame tf = new TiledFrame();
                tf.GridSize = new Size(this.Columns, this.Rows);
                tf.ChildRenderable = this.Animation.CurrentFrame;

                this.mActualRenderable = tf;
            }
        }
    }
}
