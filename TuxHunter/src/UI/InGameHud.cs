/*
 * Builds the in-game status panel once: a status-bar image at the origin holds a health bar and a
 * whip icon, and the HUD itself is the root. GameplayState casts the player's health to int and
 * writes it into PlayerHealth before each render, so the bar follows it frame by frame.
 */
using System.Drawing;

using Tortadex.LUCIE;
using Tortadex.Renderer;
using Tortadex.Graphics.Animation;

namespace TuxHunter.UI
{
    /// <summary>
    /// Displays the hud that is used in-game. That is, the 
    /// health display, weapon display, etc.
    /// </summary>
    public class InGameHud : AbstractComponent
    {
        private StatusBar mHealthBar;

        /// <summary>
        /// Initializes a new instance of the <see cref="InGameHud"/> class.
        /// </summary>
        public InGameHud()
        {
            Bitmap statusbar = FramesetManager.getInstance().loadImageFromId("ui/GameDisplay/StatusBar.gif");
            ImageComponent sbImage = new ImageComponent(statusbar);
            sbImage.Location = new Point(0, 0);
            sbImage.IsVisible = true;

            Bitmap hbLeft = FramesetManager.getInstance().loadImageFromId("ui/GameDisplay/HealthBar/Left.png");
            Bitmap hbRight = FramesetManager.getInstance().loadImageFromId("ui/GameDisplay/HealthBar/Right.png");
            Bitmap hbFiller = FramesetManager.getInstance().loadImageFromId("ui/GameDisplay/HealthBar/Filler.png");

            mHealthBar = new StatusBar(hbLeft, hbFiller, hbRight);
            mHealthBar.Location = new Point(72,19);
            // The width is fixed at 225 while the bar keeps its existing height.
            mHealthBar.Size = new Size(225,mHealthBar.Size.Height);
            mHealthBar.IsVisible = true;
            // Health uses a 0..100 scale and starts full.
            mHealthBar.MaximumValue = 100;
            mHealthBar.CurrentValue = 100;

            Bitmap weapon = FramesetManager.getInstance().loadImageFromId("ui/GameDisplay/Weapons/Whip.png");
            ImageComponent weaponImage =new ImageComponent(weapon);
            weaponImage.Location = new Point(7,7);
            weaponImage.IsVisible = true;

            sbImage.AddChild(mHealthBar);
            sbImage.AddChild(weaponImage);
            AddChild(sbImage);
        }

        public int PlayerHealth
        {
            get { return mHealthBar.CurrentValue; }
            set { mHealthBar.CurrentValue = value; }
        }

        /// <summary>
        /// Draws nothing of its own; everything visible comes from the child images and the bar.
        /// </summary>
        protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters)
        {
        }
    }
}
