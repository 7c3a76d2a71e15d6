/*
 * Shows a Snappy image anchored to the component's bottom-right corner and, on request, a thought
 * bubble placed directly above it. Say replaces any current bubble, or hides the whole component
 * when the global ShowSnappy setting is off. Clicking the image says a random quote. The resize
 * handler re-anchors both children, so the layout holds when the component's size changes.
 */
using System;
using Tortadex.LUCIE;
using System.Drawing;
using Tortadex.Graphics.Animation;
using TuxHunter.Resources;

namespace TuxHunter.UI
{
    /// <summary>
    /// Component which puts Snappy into a level.
    /// </summary>
    public class Snappy : AbstractComponent
    {
        private ImageComponent mSnappy;
        private ThoughtBubble mThoughtBubble;

        public Snappy()
        {
            mSnappy = new ImageComponent(FramesetManager.getInstance().loadImageFromId("ui/Snappy/Placeholder.gif"));
            mSnappy.IsVisible = true;
            AddChild(mSnappy);
            mSnappy.Click += new ClickCallback(mSnappy_Click);
            Resized += new ResizedCallback(Snappy_Resized);
        }

        /// <summary>
        /// Stops Snappy from "talking"
        /// </summary>
        public void StopTalking()
        {
            if (mThoughtBubble != null)
            {
                RemoveChild(mThoughtBubble);
                mThoughtBubble = null;
            }
        }

        /// <summary>
        /// Snappy thinks the specified string
        /// </summary>
        /// <param name="text">String to think</param>
        public void Say(string text)
        {
            // The setting is read on every call, so switching it off hides Snappy only at the next
            // attempt to speak.
            if (!TuxHunterSettings.Instance.ShowSnappy)
            {
                this.IsVisible = false;
                return;
            }
            // Removing the previous bubble first keeps at most one bubble as a child.
            StopTalking();
            mThoughtBubble = new ThoughtBubble(text);
            AddChild(mThoughtBubble);
            mThoughtBubble.IsVisible = true;
            // The bubble is right-aligned and sits just above the image: a 400x300 component with
            // a 100x80 bubble and a 60-high image puts the bubble at (300, 160).
            mThoughtBubble.Location = new Point(Size.Width - mThoughtBubble.Size.Width, Size.Height - mThoughtBubble.Size.Height - mSnappy.Size.Height);
            if (!IsVisible)
                IsVisible = true;
        }

        /// <summary>
        /// Draws nothing itself; all visuals come from the child components.
        /// </summary>
        protected override void RenderSelf(System.Drawing.Rectangle coordinates, Tortadex.Graphics.Animation.IRenderParameters parameters)
        {
        }

        private void Snappy_Resized(AbstractComponent sender, Size oldSize)
        {
            // The image is pinned to the bottom-right corner, and the bubble is moved with the
            // same formula Say uses.
            mSnappy.Location = new Point(this.Size.Width - mSnappy.Size.Width, this.Size.Height - mSnappy.Size.Height);
            if (mThoughtBubble != null)
            {
                mThoughtBubble.Location = new Point(Size.Width - mThoughtBubble.Size.Width, Size.Height - mThoughtBubble.Size.Height - mSnappy.Size.Height);
            }
        }

        private void mSnappy_Click(AbstractComponent sender)
        {
            // Without its text file Snappy has nothing to say.
            if (TextManager.Instance != null)
                Say(TextManager.Instance.GetRandomSnappyQuote());
        }
    }
}
