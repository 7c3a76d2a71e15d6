/*
 * Drives the game's menus through a window that receives clicks as a person would make them, and
 * checks the engine's state stack, Snappy's speech and the text manager; LucieTests then checks
 * the UI components' layout on their own. GameEngine, SoundEngine, ResourceManager and
 * TuxHunterSettings are shared singletons, so the engine is stopped before and after each test,
 * and a test that changes a setting puts it back in a finally block. Click coordinates are in the
 * window's 800 by 600 client area.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Tortadex.Graphics.Animation;
using Tortadex.Logic.GameEngine;
using Tortadex.LUCIE;
using Tortadex.Renderer;
using Tortadex.Resources;
using Tortadex.SoundEngine;
using TuxHunter;
using TuxHunter.GameStates;
using TuxHunter.Resources;
using TuxHunter.UI;
using Xunit;
using Label = Tortadex.LUCIE.Label;
using StatusBar = Tortadex.LUCIE.StatusBar;

namespace TortadexTests
{
	/// <summary>
	/// The game's window, where a test clicks as a person would.
	/// </summary>
	class TestWindow : Form
	{
		/// <summary>
		/// The clicks' coordinates below assume this 800 by 600 client area.
		/// </summary>
		public TestWindow() { ClientSize = new Size(800, 600); }

		public void ClickAt(int x, int y)
		{
			// A click is only the left button's mouse-up, with no mouse-down before it.
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}
	}

	public class GameMenuTests : IDisposable
	{
		readonly TestWindow mWindow = new TestWindow();

		public GameMenuTests()
		{
			Support.Init();
			// Stopping leaves the engine with only its root state, as
			// TheEngineEntersPausesAndLeavesStatesInStackOrder shows, so each test starts from
			// there.
			GameEngine.Instance.Stop();
			Direct3DSettings.Instance.ParentWindow = mWindow;
			SoundEngine.Instance.Initialize(mWindow);
		}

		public void Dispose()
		{
			GameEngine.Instance.Stop();
			mWindow.Dispose();
		}

		static string Thought(Snappy snappy)
		{
			// Returns the text of the bubble's second child, or null when Snappy has no
			// ThoughtBubble child, which is how a hidden or silent Snappy shows.
			foreach (AbstractComponent c in snappy.Children)
				if (c is ThoughtBubble)
					return ((Label)c.Children[1]).Text;
			return null;
		}

		[Fact]
		public void ASplashClickOpensTheLevelListAndStartsTheMenuMusic()
		{
			GameEngine.Instance.PushState(new SplashScreenState());
			// A click on the splash screen leads to the level list, and stream 0 then carries the
			// menu track.
			mWindow.ClickAt(300, 300);
			Assert.IsType<LevelListState>(GameEngine.Instance.CurrentState);
			Assert.Equal(ResourceManager.Instance.MusicPath + "menu/Creep Walking.mp3", SoundEngine.Instance.getStreamFilename(0));
		}

		[Fact]
		public void TheLevelListHighlightsALevelAndSnappyTalks()
		{
			LevelListState state = new LevelListState();
			GameEngine.Instance.PushState(state);
			LevelList list = Support.Field<LevelList>(state, "mLevelList");
			Snappy snappy = Support.Field<Snappy>(state, "mSnappy");
			Label level = (Label)list.Children[0];
			// The list holds one Label per level id, in the loader's order, and Snappy starts
			// hidden.
			Assert.Equal(LevelLoader.Instance.GetLevelIDList(), new ArrayList(list.Children).ToArray().Select(c => ((Label)c).Text).ToArray());
			Assert.False(snappy.IsVisible);

			// (305,405) is the control that starts a level, as
			// GoLoadsTheChosenLevelIntoTheGameplay shows; with no level chosen, Snappy asks for
			// one instead.
			mWindow.ClickAt(305, 405);
			Assert.StartsWith("Ummm... You might want to pick a level", Thought(snappy));
			mWindow.ClickAt(50, 550);
			Assert.StartsWith("Looks like you are\r\ntrying to start a\r\ngame!", Thought(snappy));
			// (105,105) hits the first level's label, which becomes the highlighted one.
			mWindow.ClickAt(105, 105);
			Assert.Same(level, list.HighlightedComponent);
			Assert.StartsWith("There ya go! You've selected a level!", Thought(snappy));
			// This click gets one of the random quotes, so only membership in SnappyQuotes is
			// checked.
			mWindow.ClickAt(750, 350);
			Assert.Contains(Thought(snappy), TextManager.Instance.SnappyQuotes);
		}

		[Fact]
		public void GoLoadsTheChosenLevelIntoTheGameplay()
		{
			LevelListState state = new LevelListState();
			GameEngine.Instance.PushState(state);
			mWindow.ClickAt(105, 105);
			mWindow.ClickAt(305, 405);
			// The gameplay state arrives only once loading is done, so the test polls for it
			// instead of asserting at once.
			Assert.True(Support.WaitFor(() => GameEngine.Instance.CurrentState is GameplayState));
			GameplayState gameplay = (GameplayState)GameEngine.Instance.CurrentState;
			Assert.Equal("Warehouse", gameplay.Level.CurrStage.StageName);
			// Popping the gameplay returns to the same list state object, not a new one.
			GameEngine.Instance.PopState();
			Assert.Same(state, GameEngine.Instance.CurrentState);

			LevelLoadingState loading = new LevelLoadingState("some level");
			// The loading screen's second child shows the wait message, a newline and the level's
			// name.
			Assert.Equal("Please wait while the level is loading...\nsome level", ((Label)loading.UserInterface.Children[1]).Text);
		}

		[Fact]
		public void ClosingTheWindowStopsTheEngine()
		{
			LWindow window = new LWindow();
			Direct3DSettings.Instance.ParentWindow = window;
			GameEngine.Instance.PushState(new SplashScreenState());
			// The engine runs its loop on its own thread; closing the window must end that loop
			// within two seconds and leave only the root state.
			GameEngine.Instance.Play();
			Thread engine = new Thread(new ThreadStart(GameEngine.Instance.RunThread));
			engine.Start();
			window.Show();
			window.Close();
			Assert.True(engine.Join(2000));
			Assert.IsType<RootState>(GameEngine.Instance.CurrentState);
		}

		class Recorder : GameStateAdapter
		{
			/// <summary>
			/// Static, so every Recorder writes to one log; it is cleared before each use.
			/// </summary>
			public static string Log = "";
			readonly string mName;
			public Recorder(string name) { mName = name; }
			public override void Enter() { Log += mName + ".Enter "; }
			public override void Pause() { Log += mName + ".Pause "; }
			public override void Unpause() { Log += mName + ".Unpause "; }
			public override void Exit() { Log += mName + ".Exit "; }
		}

		[Fact]
		public void TheEngineEntersPausesAndLeavesStatesInStackOrder()
		{
			Recorder.Log = "";
			GameEngine.Instance.PushState(new Recorder("a"));
			GameEngine.Instance.PushState(new Recorder("b"));
			GameEngine.Instance.PopState();
			GameEngine.Instance.PushState(new Recorder("c"));
			GameEngine.Instance.Stop();
			// Trace: pushing a gives a.Enter a.Unpause; pushing b pauses a, then b.Enter
			// b.Unpause; the pop gives b.Exit a.Unpause; pushing c repeats the pattern; Stop exits
			// c, unpauses a and exits a, down to the root state.
			Assert.Equal("a.Enter a.Unpause a.Pause b.Enter b.Unpause b.Exit a.Unpause a.Pause c.Enter c.Unpause c.Exit a.Unpause a.Exit ", Recorder.Log);
			Assert.IsType<RootState>(GameEngine.Instance.CurrentState);
		}

		[Fact]
		public void SnappyHidesInsteadOfTalkingWhenTurnedOff()
		{
			Snappy snappy = new Snappy();
			snappy.IsVisible = true;
			// With ShowSnappy off, Say hides Snappy and shows no bubble; the finally turns the
			// setting back on because it is shared.
			TuxHunterSettings.Instance.ShowSnappy = false;
			try { snappy.Say("hello"); }
			finally { TuxHunterSettings.Instance.ShowSnappy = true; }
			Assert.False(snappy.IsVisible);
			Assert.Null(Thought(snappy));
			// With the setting on again, Say makes Snappy visible with the text in its bubble.
			snappy.Say("hello");
			Assert.True(snappy.IsVisible);
			Assert.Equal("hello", Thought(snappy));
		}

		[Fact]
		public void TheTextManagerNeedsItsFile()
		{
			// Points the text folder at a name that does not exist, so loading fails.
			ResourceManager.Instance.TextDirName = "no such folder";
			System.Reflection.FieldInfo loaded = typeof(TextManager).GetField("mgInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
			try
			{
				// LoadTextManager is private and static; with no text folder it returns null.
				Assert.Null(typeof(TextManager).GetMethod("LoadTextManager", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null));
				// Snappy, clicked with no text loaded, says nothing
				loaded.SetValue(null, null);
				Snappy snappy = new Snappy();
				snappy.IsVisible = true;
				Support.Call(snappy, "mSnappy_Click", snappy);
				Assert.Null(Thought(snappy));
			}
			finally
			{
				// Restores the folder name; with mgInstance cleared, Instance then yields a loaded
				// manager again, with four quotes.
				ResourceManager.Instance.TextDirName = "text";
			}
			Assert.Equal(4, TextManager.Instance.SnappyQuotes.Length);
		}
	}

	public class LucieTests
	{
		public LucieTests() { Support.Init(); }

		/// <summary>
		/// A visible component of the given size, since FindChildAt passes over invisible ones.
		/// </summary>
		static ImageComponent Box(int w, int h)
		{
			ImageComponent c = new ImageComponent(new Bitmap(w, h));
			c.IsVisible = true;
			return c;
		}

		[Fact]
		public void FindChildAtWorksInParentCoordinatesAndSkipsInvisibleComponents()
		{
			ImageComponent outer = Box(100, 100);
			outer.Location = new Point(10, 10);
			ImageComponent inner = Box(20, 20);
			inner.Location = new Point(30, 30);
			outer.AddChild(inner);
			// Points are in outer's parent coordinates: (45,45) is (35,35) inside outer, within
			// inner's 30 to 50, so inner is found; (20,20) hits only outer; (5,5) lies before
			// outer's corner at (10,10).
			Assert.Same(inner, outer.FindChildAt(new Point(45, 45)));
			Assert.Same(outer, outer.FindChildAt(new Point(20, 20)));
			Assert.Null(outer.FindChildAt(new Point(5, 5)));
			// A hidden child is passed over and its parent returned; a hidden parent gives null
			// even though the child under the point is visible.
			inner.IsVisible = false;
			Assert.Same(outer, outer.FindChildAt(new Point(45, 45)));
			inner.IsVisible = true;
			outer.IsVisible = false;
			Assert.Null(outer.FindChildAt(new Point(45, 45)));
		}

		[Fact]
		public void AGridLaysOutItsChildrenInAColumnOrARow()
		{
			ComponentGrid grid = new ComponentGrid(Layout.Column);
			ImageComponent first = Box(30, 10), second = Box(50, 20);
			grid.AddChild(first);
			grid.AddChild(second);
			// In a column the width is the widest child, 50, and the height the sum, 10 + 20 = 30;
			// the second child starts below the first.
			Assert.Equal(new Size(50, 30), grid.Size);
			Assert.Equal(new Point(0, 10), second.Location);
			// Setting Layout lays the children out again: width 30 + 50 = 80, height the taller
			// 20, and the second child starts at x 30.
			grid.Layout = Layout.Row;
			Assert.Equal(new Size(80, 20), grid.Size);
			Assert.Equal(new Point(30, 0), second.Location);
		}

		[Fact]
		public void TheHighlightSitsOnTheMiddleOfTheHighlightedChild()
		{
			HighlightGrid grid = new HighlightGrid(Layout.Column);
			ImageComponent first = Box(80, 40), second = Box(60, 20);
			grid.AddChild(first);
			grid.AddChild(second);
			grid.HighlightedComponent = second;
			// y 50 is the second child's top, 40, plus half its height of 20; x 40 is half of 80,
			// the grid's width.
			Assert.Equal(new Point(40, 50), Support.Field<Point>(grid, "mHighlightPosition"));
		}

		[Fact]
		public void AStatusBarFillsInProportionToItsValue()
		{
			// The first and last images are 5 wide, leaving 100 of the 110 pixels between them.
			StatusBar bar = new StatusBar(new Bitmap(5, 12), new Bitmap(1, 12), new Bitmap(5, 12));
			bar.Size = new Size(110, 12);
			bar.MaximumValue = 100;
			bar.CurrentValue = 50;
			Assert.True(bar.IsVisible);
			// Both expected positions fit 5 plus the value's share of those 100 pixels: 5 + 100 ×
			// 50 / 100 = 55, and 5 + 100 × 40 / 40 = 105.
			Assert.Equal(new Point(55, 0), ((AbstractComponent)bar.Children[1]).Location);
			// Lowering the maximum below the value clamps the value to 40.
			bar.MaximumValue = 40;
			Assert.Equal(40, bar.CurrentValue);
			Assert.Equal(new Point(105, 0), ((AbstractComponent)bar.Children[1]).Location);
			// A value of 0 hides the bar.
			bar.CurrentValue = 0;
			Assert.False(bar.IsVisible);

			// With null end images the bar hides itself on the next value, although it was made
			// visible.
			StatusBar unset = new StatusBar(null, new Bitmap(1, 12), null);
			unset.IsVisible = true;
			unset.CurrentValue = 10;
			Assert.False(unset.IsVisible);
		}
	}
}
