/*
 * Checks the frameset viewer and the frameset code it drives: frames opened from a GIF or from a
 * Pazera sheet, the frame list and its caption, dragging the anchor, painting the panel, and the
 * config reader. Most tests build a FrameView or FramePanel and reach its private members by name
 * through Support, so renaming those fields or methods breaks them. Frames go into a Frameset
 * whose addFrame needs the animation factory; one test clears that factory and then puts the GDI
 * one back for the tests that follow.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FramesetViewer;
using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Tortadex.Resources;
using Xunit;

namespace TortadexTests
{
	public class FramesetViewerTests
	{
		public FramesetViewerTests() { Support.Init(); }

		/// <summary>
		/// Two frames that differ in size, colour and anchor, one anchor negative, with one
		/// transparent pixel in the first, so a round trip can be checked field by field.
		/// </summary>
		static Frameset TwoFrames()
		{
			Bitmap first = Support.Plain(5, 4, Color.Red);
			first.SetPixel(1, 1, Color.Transparent);
			Frameset frames = new Frameset();
			frames.addFrame(first, new Point(2, 3));
			frames.addFrame(Support.Plain(3, 7, Color.Blue), new Point(-4, 9));
			return frames;
		}

		[Fact]
		public void OpeningASimpleFramesetListsItsFramesAndNextAndPreviousWrapAround()
		{
			using (FrameView view = new FrameView())
			{
				// three.gif is expected to give three frames, listed from "Frame 1"; the caption
				// also counts from 1.
				Support.Call(view, "LoadFrameset", Support.DataPath("three.gif"), new SimpleFramesetProvider());
				ListBox list = Support.Field<ListBox>(view, "lst_FrameList");
				GroupBox caption = Support.Field<GroupBox>(view, "grp_CurrentFrame");
				Assert.Equal(new object[] { "Frame 1", "Frame 2", "Frame 3" }, new System.Collections.ArrayList(list.Items).ToArray());
				Assert.Equal("Frame: 1 / 3", caption.Text);

				// Previous from the first frame wraps to the last, and Next from the last wraps
				// back to the first.
				Support.Call(view, "PreviousFrame");
				Assert.Equal("Frame: 3 / 3", caption.Text);
				Support.Call(view, "NextFrame");
				Assert.Equal("Frame: 1 / 3", caption.Text);
				// Selecting a row in the list is enough to move the caption, with no call to
				// NextFrame.
				list.SelectedIndex = 1;
				Assert.Equal("Frame: 2 / 3", caption.Text);
				Frameset frames = Support.Field<FramePanel>(view, "m_FramePanel").Frames;
				Bitmap gif = (Bitmap)Image.FromFile(Support.DataPath("three.gif"));
				// The GIF's second time frame must match frame index 1 at one pixel, so the frames
				// keep the file's order.
				gif.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Time, 1);
				Assert.Equal(gif.GetPixel(3, 3), frames.getFrameAt(1).getFrameImage().GetPixel(3, 3));
			}
		}

		[Fact]
		public void ASavedPazeraFramesetOpensWithTheSameFramesPixelsAndAnchors()
		{
			string file = Support.TempFile(".png");
			// The sheet is written by one provider and read back through the viewer, so sizes,
			// anchors and pixels must survive both directions.
			new PazeraFramesetProvider().exportFrameset(TwoFrames(), file);
			using (FrameView view = new FrameView())
			{
				Support.Call(view, "LoadFrameset", file, new PazeraFramesetProvider());
				Frameset frames = Support.Field<FramePanel>(view, "m_FramePanel").Frames;
				Assert.Equal(2, frames.getFrameCount());
				Assert.Equal(new Size(5, 4), frames.getFrameAt(0).GetSize());
				Assert.Equal(new Point(2, 3), frames.getFrameAt(0).getAnchorPoint());
				Assert.Equal(new Size(3, 7), frames.getFrameAt(1).GetSize());
				Assert.Equal(new Point(-4, 9), frames.getFrameAt(1).getAnchorPoint());
				Bitmap image = frames.getFrameAt(0).getFrameImage();
				Assert.Equal(Color.Red.ToArgb(), image.GetPixel(0, 0).ToArgb());
				// The pixel made transparent in TwoFrames comes back with alpha 0.
				Assert.Equal(0, image.GetPixel(1, 1).A);
				// (2,6) is the bottom right pixel of the 3 by 7 second frame.
				Assert.Equal(Color.Blue.ToArgb(), frames.getFrameAt(1).getFrameImage().GetPixel(2, 6).ToArgb());
			}
			File.Delete(file);
		}

		[Fact]
		public void AnAnchorOnTheFramesFirstColumnCannotBeMarkedAndReadsAsTheCellsEdge()
		{
			Frameset frames = new Frameset();
			// An anchor X of 0 lies on the frame's first column.
			frames.addFrame(Support.Plain(4, 4, Color.Red), new Point(0, 2));
			string file = Support.TempFile(".png");
			new PazeraFramesetProvider().exportFrameset(frames, file);
			Frameset read = new Frameset();
			new PazeraFramesetProvider().fillFrameset(read, (Bitmap)Image.FromFile(file));
			// The anchor's row survives, but the only check on the column is that it no longer
			// reads as 0.
			Assert.Equal(2, read.getFrameAt(0).getAnchorPoint().Y);
			Assert.NotEqual(0, read.getFrameAt(0).getAnchorPoint().X);
		}

		/// <summary>
		/// A sheet drawn by hand: control colours at the top right, bounds on row 0 and column 0,
		/// two cells side by side, the second without an inside marker.
		/// </summary>
		[Fact]
		public void ThePazeraLayoutCutsMarkedCellsAndSkipsUnmarkedOnes()
		{
			Color bound = Color.FromArgb(255, 0, 255), inside = Color.FromArgb(0, 255, 0);
			Color anchor = Color.FromArgb(255, 0, 0), outside = Color.FromArgb(0, 0, 255);
			// The sheet is 21 wide: column 20 holds the four control colours from the top down, so
			// cells use columns 0 to 19, and the bounds on row 0 at x 0 and 10 split them into two
			// cells of 10.
			Bitmap sheet = Support.Plain(21, 10, Color.White);
			sheet.SetPixel(20, 0, bound); sheet.SetPixel(20, 1, inside); sheet.SetPixel(20, 2, anchor); sheet.SetPixel(20, 3, outside);
			sheet.SetPixel(0, 0, bound); sheet.SetPixel(10, 0, bound);
			// first cell: frame from (2,3) to (6,8), anchor at (4,5)
			sheet.SetPixel(2, 0, inside); sheet.SetPixel(6, 0, outside); sheet.SetPixel(4, 0, anchor);
			sheet.SetPixel(0, 3, inside); sheet.SetPixel(0, 8, outside); sheet.SetPixel(0, 5, anchor);
			for (int x = 2; x < 6; x++) for (int y = 3; y < 8; y++) sheet.SetPixel(x, y, Color.Black);
			// A bound-coloured pixel inside the frame, at frame coordinates (1,1), is expected to
			// read back as transparent.
			sheet.SetPixel(3, 4, bound);
			Frameset frames = new Frameset();
			new PazeraFramesetProvider().fillFrameset(frames, sheet);
			// Only the first cell has an inside marker, so there is one frame: 6 - 2 by 8 - 3
			// gives 4 by 5, and the anchor (4,5) becomes (4 - 2, 5 - 3) = (2,2) within the frame.
			Assert.Equal(1, frames.getFrameCount());
			Assert.Equal(new Size(4, 5), frames.getFrameAt(0).GetSize());
			Assert.Equal(new Point(2, 2), frames.getFrameAt(0).getAnchorPoint());
			Assert.Equal(0, frames.getFrameAt(0).getFrameImage().GetPixel(1, 1).A);
			// Frame pixel (0,0) is sheet pixel (2,3), which was painted black.
			Assert.Equal(Color.Black.ToArgb(), frames.getFrameAt(0).getFrameImage().GetPixel(0, 0).ToArgb());
		}

		[Fact]
		public void AddingFramesNeedsTheAnimationFactory()
		{
			// With no factory instance set, addFrame throws NullReferenceException; the finally
			// puts the GDI factory back so later code can add frames.
			AnimationFactory.setInstance(null);
			try
			{
				Assert.Throws<NullReferenceException>(() => new Frameset().addFrame(Support.Plain(2, 2, Color.Red), new Point(0, 0)));
			}
			finally
			{
				AnimationFactory.setInstance(new GDIAnimationFactory());
			}
			Frameset frames = new Frameset();
			// With the GDI factory, the first addFrame returns 1 and stores a GDIFrame.
			Assert.Equal(1, frames.addFrame(Support.Plain(2, 2, Color.Red), new Point(1, 1)));
			Assert.IsType<GDIFrame>(frames.getFrameAt(0));
		}

		[Fact]
		public void DraggingMovesTheAnchorAndApplyAnchorCopiesItToEveryFrame()
		{
			using (FrameView view = new FrameView())
			{
				FramePanel panel = Support.Field<FramePanel>(view, "m_FramePanel");
				panel.Frames = TwoFrames();
				// The first move, with no button, gives the starting point (50,50); the
				// left-button move to (55,48) is then a drag of (+5,-2).
				Support.Call(panel, "FramePanel_MouseMove", panel, new MouseEventArgs(MouseButtons.None, 0, 50, 50, 0));
				Support.Call(panel, "FramePanel_MouseMove", panel, new MouseEventArgs(MouseButtons.Left, 0, 55, 48, 0));
				// The anchor moves against the drag: (2 - 5, 3 + 2) = (-3,5).
				Assert.Equal(new Point(-3, 5), panel.Frames.getFrameAt(0).getAnchorPoint());

				// ApplyAnchorPoint overwrites frame 1's (-4,9) with the current frame's anchor.
				Support.Call(view, "ApplyAnchorPoint");
				Assert.Equal(new Point(-3, 5), panel.Frames.getFrameAt(1).getAnchorPoint());

				bool guides = panel.ShowGuides;
				// The guides menu item flips ShowGuides on each click.
				Support.Call(view, "item_ShowGuides_Click", null, EventArgs.Empty);
				Assert.Equal(!guides, panel.ShowGuides);
			}
		}

		[Fact]
		public void ThePanelDrawsTheFrameWithItsAnchorOnTheCentreOverTheBackground()
		{
			FramePanel panel = new FramePanel();
			panel.Size = new Size(40, 40);
			Frameset background = new Frameset();
			// The 40 by 40 background anchored at (20,20) covers the whole panel once its anchor
			// sits on the centre.
			background.addFrame(Support.Plain(40, 40, Color.Yellow), new Point(20, 20));
			panel.BackgroundFrameset = background;
			Frameset frames = new Frameset();
			frames.addFrame(Support.Plain(4, 4, Color.Red), new Point(4, 4));
			panel.Frames = frames;
			Bitmap canvas = new Bitmap(40, 40);
			using (Graphics g = Graphics.FromImage(canvas))
				Support.Call(panel, "FramePanel_Paint", panel, new PaintEventArgs(g, new Rectangle(0, 0, 40, 40)));
			// The red 4 by 4 frame with anchor (4,4) placed at the centre (20,20) covers 16 to 19
			// on each axis, so (18,18) is red and (25,25) shows the yellow background.
			Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(18, 18).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), canvas.GetPixel(25, 25).ToArgb());
		}

		[Fact]
		public void ConfigParserReadsNamesAndValues()
		{
			ConfigParser config = new ConfigParser(Support.DataPath("config.txt"));
			Assert.Equal("second", config["name"]);
			Assert.Equal("C:/games/tux", config["dir"]);
			// A name beginning with # gives null, as does a name not in the file, rather than
			// throwing.
			Assert.Null(config["# settings for a test"]);
			Assert.Null(config["missing"]);
		}
	}
}
