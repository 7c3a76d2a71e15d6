/*
 * Main registers the GDI animation factory, hands the window to the display, input and sound
 * engines, pushes the splash state, starts the engine's RunThread on its own thread and runs the
 * message loop. A forms timer only invalidates the window, so each paint, on the UI thread, has
 * the engine draw its current state onto that paint's Graphics.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Tortadex.Input;
using Tortadex.Logic.GameEngine;
using Tortadex.Renderer;
using Tortadex.SoundEngine;

using TuxHunter.GameStates;

namespace TuxHunter
{
    /// <summary>
    /// The game's window, 800x600: it paints the engine's current state at the engine's update
    /// rate. Main starts the game in it.
    /// </summary>
    public class LWindow : Form
    {
        private System.Windows.Forms.Timer mRenderTimer;

        public LWindow()
        {
            Text = "TuxHunter";
            ClientSize = new Size(800, 600);
            BackColor = Color.Black;
            // All painting happens in OnPaint with no separate background erase, and it goes
            // through an off-screen buffer, so each frame appears whole without flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            mRenderTimer = new System.Windows.Forms.Timer();
            // Interval is in milliseconds, and the cast drops any fraction of the update rate.
            mRenderTimer.Interval = (int)GameSettings.Instance.sv_updateRate;
            mRenderTimer.Tick += new EventHandler(mRenderTimer_Tick);
        }

        private void mRenderTimer_Tick(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            GameEngine.Instance.RenderCurrentState(new GDIRenderParameters(e.Graphics));
        }

        /// <summary>
        /// Closing the window stops the engine: every state is left and RunThread returns.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            mRenderTimer.Stop();
            GameEngine.Instance.Stop();
            base.OnClosed(e);
        }

        [STAThread]
        public static void Main()
        {
            AnimationFactory.setInstance(new GDIAnimationFactory());

            LWindow window = new LWindow();
            Direct3DSettings.Instance.ParentWindow = window;
            InputEngine.Instance.Initialize(window);
            SoundEngine.Instance.Initialize(window);

            GameEngine.Instance.PushState(new SplashScreenState());
            GameEngine.Instance.Play();
            // The splash state is pushed and Play is called before the thread starts, so RunThread
            // begins with the splash screen.
            new Thread(new ThreadStart(GameEngine.Instance.RunThread)).Start();

            window.mRenderTimer.Start();
            Application.Run(window);
        }
    }
}
