/*
 * Checks the input engine, its event sorter and the input tester form against keys, mouse messages
 * and a joystick state set directly on the Device class. The engine is a shared singleton bound to
 * one form per test, so Dispose stops it, releases each key and button pressed here, zeroes the
 * joystick and puts back the two settings that tests change. Events are read from the engine's
 * queues while its listening thread polls every 5 ms, so tests wait for a condition rather than
 * asserting at once.
 */
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;
using Tortadex.Input;
using Tortadex.Input.ButtonEvents;
using Tortadex.Input.MovementEvents;
using Xunit;

namespace TortadexTests
{
	public class InputTests : IDisposable
	{
		readonly Form mWindow = new Form();
		readonly InputEngine mEngine = InputEngine.Instance;

		public InputTests()
		{
			mEngine.Initialize(mWindow);
			InputSettings.Instance.LoopIntervalTime = 5;
		}

		public void Dispose()
		{
			mEngine.StopListening();
			Support.KeyUp(Keys.Oemcomma);
			Support.KeyUp(Keys.A);
			Support.KeyUp(Keys.B);
			Support.Send(0x202, 0);
			// An all-zero state: no axis offset and no button down.
			Device.SetJoystickState(0, 0, 0, new byte[32]);
			// Restores the cap and interval that QueuesAreCappedBySettings lowers.
			InputSettings.Instance.MaxKeyboardEvents = 100000;
			InputSettings.Instance.LoopIntervalTime = 5;
			mWindow.Dispose();
		}

		static string Texts(ArrayList events)
		{
			// Joins each event's text with "|", so a whole queue can be compared as one string.
			return string.Join("|", (string[])events.ToArray().Select(e => e.ToString()).ToArray());
		}

		/// <summary>
		/// The events of the given key only: a key that was held when another test stopped
		/// listening is reported released at the next poll.
		/// </summary>
		ArrayList WaitForKeyboard(string key, Func<ArrayList, bool> condition)
		{
			ArrayList events = new ArrayList();
			// Each poll adds a copy of the matching events now in the queue and tests the
			// condition on all gathered so far; WaitFor's result is not checked here, so a timeout
			// fails on the caller's asserts.
			Support.WaitFor(() => { events.AddRange(mEngine.KeyboardEventQueue.ToArray().Where(e => e.ToString().StartsWith(key + " ")).ToArray()); return condition(events); });
			return events;
		}

		[Fact]
		public void TheTesterShowsPressHoldAndReleaseAndColoursABoundKey()
		{
			using (InputTester tester = new InputTester())
			{
				tester.Show();
				// Binds B to Red through the form's own controls.
				Support.Field<TextBox>(tester, "keyTextBox").Text = "B";
				Support.Field<ComboBox>(tester, "keyComboBox").SelectedItem = "Red";
				Support.Field<Button>(tester, "keyButton").PerformClick();
				TextBox display = Support.Field<TextBox>(tester, "keyboardDisplay");
				TextBox mouse = Support.Field<TextBox>(tester, "mouseDisplay");

				tester.startListening();
				Support.KeyDown(Keys.B);
				Support.Send(0x201, 0);
				// Pressing B gives "B Pressed" first and then "B Down" while it is held, and the
				// bound key turns the display red; DoEvents lets the form update between polls.
				Assert.True(Support.WaitFor(() => { Application.DoEvents(); return display.Text.Contains("B Pressed"); }));
				Assert.True(Support.WaitFor(() => { Application.DoEvents(); return display.Text.Contains("B Down"); }));
				Assert.Equal(Color.Red, display.BackColor);
				Support.KeyUp(Keys.B);
				Support.Send(0x202, 0);
				Assert.True(Support.WaitFor(() => { Application.DoEvents(); return display.Text.Contains("B Released"); }));
				Assert.True(Support.WaitFor(() => { Application.DoEvents(); return mouse.Text.Contains("Button:0 Released"); }));
				// Once nothing is held, the keyboard display is cleared.
				Assert.True(Support.WaitFor(() => { Application.DoEvents(); return display.Text == ""; }));
				tester.stopListening();
			}
		}

		[Fact]
		public void KeysHeldInTheWindowArePressedThenHeldThenReleased()
		{
			// The window lost the focus and with it the keyboard; the engine acquires it again.
			typeof(Device).GetField("mAcquired", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Support.Field<Device>(mEngine, "keyboard"), false);
			mEngine.StartListening();
			// A background thread, so a program that never stops listening still ends.
			Assert.True(Support.Field<System.Threading.Thread>(mEngine, "listenLoopThread").IsBackground);
			// Oemcomma is reported under the name Comma.
			Support.KeyDown(Keys.Oemcomma);
			ArrayList events = WaitForKeyboard("Comma", e => e.Count >= 2);
			Assert.Equal("Comma Pressed", events[0].ToString());
			Assert.Equal("Comma Down", events[1].ToString());
			Assert.IsType<KeyboardButtonPressEvent>(events[0]);
			Support.KeyUp(Keys.Oemcomma);
			events = WaitForKeyboard("Comma", e => Texts(e).Contains("Released"));
			Assert.EndsWith("Comma Released", Texts(events));
			// Once the release has been read, no Comma event remains in the queue.
			Assert.DoesNotContain(mEngine.KeyboardEventQueue.ToArray(), e => e.ToString().StartsWith("Comma"));
		}

		[Fact]
		public void QueuesAreCappedBySettings()
		{
			// Three events at most; holding A while listening for 200 ms fills the queue to
			// exactly that.
			InputSettings.Instance.MaxKeyboardEvents = 3;
			Support.KeyDown(Keys.A);
			mEngine.StartListening();
			System.Threading.Thread.Sleep(200);
			Assert.Equal(3, mEngine.KeyboardEventQueue.Count);
			// Read over and over while the engine polls every millisecond at the cap.
			InputSettings.Instance.LoopIntervalTime = 1;
			DateTime end = DateTime.Now.AddMilliseconds(500);
			// The count must stay within 0 to 3 at every read, never passing the cap while the
			// engine adds events.
			while (DateTime.Now < end)
				Assert.InRange(mEngine.KeyboardEventQueue.Count, 0, 3);
		}

		[Fact]
		public void BindingsAreReplacedAndRemoved()
		{
			mEngine.bindKey("Space", "Jump");
			// A second bind for the same key replaces the first, and binding null removes it.
			mEngine.bindKey("Space", "Fire");
			Assert.Equal("Fire", mEngine.getKeyAction("Space"));
			mEngine.bindKey("Space", null);
			Assert.Null(mEngine.getKeyAction("Space"));
			mEngine.bindMouseButton("Button:0", "Blue");
			Assert.Equal("Blue", mEngine.getMouseButtonAction("Button:0"));
			// Mouse bindings are kept apart from key bindings, so "Button:0" has no key action.
			Assert.Null(mEngine.getKeyAction("Button:0"));
			mEngine.bindMouseButton("Button:0", null);
		}

		[Fact]
		public void TheCurrentActionComesFromTheJoystickThenTheMouseThenTheKeyboard()
		{
			mEngine.bindJoystickButton("0", "joystick");
			mEngine.bindMouseButton("0", "mouse");
			mEngine.bindKey("A", "keyboard");
			try
			{
				Assert.Null(mEngine.getCurrentButtonAction());
				Support.KeyDown(Keys.A);
				Support.Send(0x201, 0);
				byte[] buttons = new byte[32];
				// The high bit, 0x80, marks a button as down, as the sorter trace below also
				// shows.
				buttons[0] = 0x80;
				Device.SetJoystickState(0, 0, 0, buttons);
				// With A, mouse button 0 and joystick button 0 all down, the joystick's binding
				// wins; releasing the joystick gives the mouse's, and releasing the mouse gives
				// the keyboard's.
				Assert.Equal("joystick", mEngine.getCurrentButtonAction());
				Device.SetJoystickState(0, 0, 0, new byte[32]);
				Assert.Equal("mouse", mEngine.getCurrentButtonAction());
				Support.Send(0x202, 0);
				Assert.Equal("keyboard", mEngine.getCurrentButtonAction());
			}
			finally
			{
				// Removed in finally because the engine and its bindings are shared.
				mEngine.bindJoystickButton("0", null);
				mEngine.bindMouseButton("0", null);
				mEngine.bindKey("A", null);
			}
		}

		[Fact]
		public void AJoystickStateGivesMovementAndButtonEvents()
		{
			byte[] buttons = new byte[32];
			buttons[1] = 0x80;
			Device.SetJoystickState(0.5f, 0, -1, buttons);
			mEngine.StartListening();
			ArrayList events = new ArrayList();
			// Waits for three events, though only the first two are checked.
			Support.WaitFor(() => { events.AddRange(mEngine.JoystickEventQueue); return events.Count >= 3; });
			// Axis positions scale by 5000: 0.5 gives 2500 and -1 gives -5000.
			Assert.Equal("DX=2500, DY=0, DZ=-5000", events[0].ToString());
			Assert.IsType<JoystickMovementEvent>(events[0]);
			Assert.Equal("Button:1 Pressed", events[1].ToString());
			Assert.IsType<JoystickButtonPressEvent>(events[1]);
		}

		[Fact]
		public void TheSorterTracksEachDeviceApart()
		{
			QueueEventSorter sorter = new QueueEventSorter();
			ArrayList queue = new ArrayList();
			// Trace: A and Space down give two presses; mouse button 1 is pressed; with only Space
			// listed next, Space is Down and A Released; all-zero mouse bytes release button 1.
			sorter.AddKeyboardEvents(queue, new Key[] { Key.A, Key.Space });
			sorter.AddMouseEvents(queue, new byte[] { 0, 0x80 });
			sorter.AddKeyboardEvents(queue, new Key[] { Key.Space });
			sorter.AddMouseEvents(queue, new byte[] { 0, 0 });
			// Joystick button 1 counts as a fresh press although mouse button 1 was just tracked,
			// so each device keeps its own state.
			sorter.AddJoystickEvents(queue, new byte[] { 0, 0x80 });
			Assert.Equal("A Pressed|Space Pressed|Button:1 Pressed|Space Down|A Released|Button:1 Released|Button:1 Pressed", Texts(queue));
			Assert.IsType<JoystickButtonPressEvent>(queue[6]);

			ArrayList moves = new ArrayList();
			// Zero movement on all three axes adds nothing; only a nonzero delta gives an event.
			sorter.AddMouseMovementEvent(moves, 0, 0, 0);
			sorter.AddJoystickMovementEvent(moves, 0, 0, 0);
			Assert.Empty(moves);
			sorter.AddMouseMovementEvent(moves, 0, 0, 3);
			Assert.Equal("DX=0, DY=0, DZ=3", moves[0].ToString());
		}
	}
}
