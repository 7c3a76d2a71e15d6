/*
 * Provides a window for trying InputEngine by hand. The constructor initializes the shared engine
 * with the form. Start Listening launches a worker thread that starts the engine's poll loop and
 * then, once a second, has the window thread show every drained event and clear the displays. Each
 * button event's name is looked up among the bindings, and a bound colour name tints that device's
 * display. The Bind buttons send a typed name and the chosen action to the engine, where "<DO
 * NOTHING>" removes the binding.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Tortadex.Input.ButtonEvents;

namespace Tortadex.Input {
	public class InputTester : System.Windows.Forms.Form {
		private System.Windows.Forms.TextBox keyboardDisplay;
		private System.Windows.Forms.TextBox mouseDisplay;
		private System.Windows.Forms.TextBox joystickDisplay;
		private System.Windows.Forms.Label keyboardLabel;
		private System.Windows.Forms.Label mouseLabel;
		private System.Windows.Forms.Label joystickLabel;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.TextBox keyTextBox;
		private System.Windows.Forms.ComboBox keyComboBox;
		private System.Windows.Forms.Button keyButton;
		private System.Windows.Forms.Button mouseButton;
		private System.Windows.Forms.ComboBox mouseComboBox;
		private System.Windows.Forms.TextBox mouseTextBox;
		private System.Windows.Forms.Button joystickButton;
		private System.Windows.Forms.ComboBox joystickComboBox;
		private System.Windows.Forms.TextBox joystickTextBox;
        private System.ComponentModel.Container components = null;
		
		private InputEngine engine = null;
		/// <summary>
		/// Not marked as a background thread, so it keeps the process alive until stopListening
		/// aborts it, which Dispose does when the window closes.
		/// </summary>
		private System.Threading.Thread listenLoopThread = null;		

		/// <summary>
		/// Runs the form's message loop until the window closes.
		/// </summary>
		[STAThread]
		public static void Main() {
			System.Console.WriteLine("You are now running the tester program for the InputEngine of the Tortadex Game Engine");
			Application.Run(new InputTester());
		}
		
		public InputTester() {
			InitializeComponent();
			
			fillComboBox(keyComboBox);
			fillComboBox(mouseComboBox);
			fillComboBox(joystickComboBox);

			engine = InputEngine.Instance;
			// Devices are created and acquired here, before any listening starts, so the engine is
			// ready when Start Listening is pressed.
			engine.Initialize(this);
		}

		private void fillComboBox(ComboBox cBox) {	
			// The click handlers turn this first entry into a null action, which removes the
			// binding instead of adding one.
			cBox.Items.Add("<DO NOTHING>");
			cBox.Items.Add("Red");
			cBox.Items.Add("Blue");
			cBox.Items.Add("Green");
			cBox.Items.Add("Yellow");
			cBox.Items.Add("Magenta");
		}
		
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Runs whether disposing is true or not, ending the worker and the engine's poll loop
			// on every Dispose path.
			stopListening();
			System.Console.WriteLine("You have exited the tester program for the InputEngine of the Tortadex Game Engine.");
			System.Console.WriteLine("Have A Nice Day!");
		}
		
		private void InitializeComponent() {
			this.keyboardDisplay = new System.Windows.Forms.TextBox();
			this.mouseDisplay = new System.Windows.Forms.TextBox();
			this.joystickDisplay = new System.Windows.Forms.TextBox();
			this.keyboardLabel = new System.Windows.Forms.Label();
			this.mouseLabel = new System.Windows.Forms.Label();
			this.joystickLabel = new System.Windows.Forms.Label();
			this.startButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.keyTextBox = new System.Windows.Forms.TextBox();
			this.keyComboBox = new System.Windows.Forms.ComboBox();
			this.keyButton = new System.Windows.Forms.Button();
			this.mouseButton = new System.Windows.Forms.Button();
			this.mouseComboBox = new System.Windows.Forms.ComboBox();
			this.mouseTextBox = new System.Windows.Forms.TextBox();
			this.joystickButton = new System.Windows.Forms.Button();
			this.joystickComboBox = new System.Windows.Forms.ComboBox();
			this.joystickTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// keyboardDisplay
			// 
			this.keyboardDisplay.Location = new System.Drawing.Point(32, 40);
			this.keyboardDisplay.Multiline = true;
			this.keyboardDisplay.Name = "keyboardDisplay";
			this.keyboardDisplay.ReadOnly = true;
			this.keyboardDisplay.Size = new System.Drawing.Size(272, 80);
			this.keyboardDisplay.TabIndex = 0;
			this.keyboardDisplay.Text = "";
			// 
			// mouseDisplay
			// 
			this.mouseDisplay.Location = new System.Drawing.Point(32, 168);
			this.mouseDisplay.Multiline = true;
			this.mouseDisplay.Name = "mouseDisplay";
			this.mouseDisplay.ReadOnly = true;
			this.mouseDisplay.Size = new System.Drawing.Size(272, 80);
			this.mouseDisplay.TabIndex = 1;
			this.mouseDisplay.Text = "";
			// 
			// joystickDisplay
			// 
			this.joystickDisplay.Location = new System.Drawing.Point(32, 296);
			this.joystickDisplay.Multiline = true;
			this.joystickDisplay.Name = "joystickDisplay";
			this.joystickDisplay.ReadOnly = true;
			this.joystickDisplay.Size = new System.Drawing.Size(272, 80);
			this.joystickDisplay.TabIndex = 2;
			this.joystickDisplay.Text = "";
			// 
			// keyboardLabel
			// 
			this.keyboardLabel.Location = new System.Drawing.Point(32, 16);
			this.keyboardLabel.Name = "keyboardLabel";
			this.keyboardLabel.Size = new System.Drawing.Size(88, 23);
			this.keyboardLabel.TabIndex = 3;
			this.keyboardLabel.Text = "Keyboard Input:";
			this.keyboardLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mouseLabel
			// 
			this.mouseLabel.Location = new System.Drawing.Point(32, 144);
			this.mouseLabel.Name = "mouseLabel";
			this.mouseLabel.Size = new System.Drawing.Size(72, 23);
			this.mouseLabel.TabIndex = 4;
			this.mouseLabel.Text = "Mouse Input:";
			this.mouseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// joystickLabel
			// 
			this.joystickLabel.Location = new System.Drawing.Point(32, 272);
			this.joystickLabel.Name = "joystickLabel";
			this.joystickLabel.Size = new System.Drawing.Size(80, 23);
			this.joystickLabel.TabIndex = 5;
			this.joystickLabel.Text = "Joystick Input:";
			this.joystickLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// startButton
			// 
			this.startButton.Location = new System.Drawing.Point(72, 400);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(88, 23);
			this.startButton.TabIndex = 6;
			this.startButton.Text = "Start Listening";
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(176, 400);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(88, 23);
			this.stopButton.TabIndex = 7;
			this.stopButton.Text = "Stop Listening";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// keyTextBox
			// 
			this.keyTextBox.Location = new System.Drawing.Point(320, 40);
			this.keyTextBox.Name = "keyTextBox";
			this.keyTextBox.TabIndex = 8;
			this.keyTextBox.Text = "<Key Name>";
			// 
			// keyComboBox
			// 
			this.keyComboBox.Location = new System.Drawing.Point(320, 72);
			this.keyComboBox.Name = "keyComboBox";
			this.keyComboBox.Size = new System.Drawing.Size(104, 21);
			this.keyComboBox.TabIndex = 9;
			this.keyComboBox.Text = "<Action>";
			// 
			// keyButton
			// 
			this.keyButton.Location = new System.Drawing.Point(328, 104);
			this.keyButton.Name = "keyButton";
			this.keyButton.TabIndex = 10;
			this.keyButton.Text = "Bind Key";
			this.keyButton.Click += new System.EventHandler(this.keyButton_Click);
			// 
			// mouseButton
			// 
			this.mouseButton.Location = new System.Drawing.Point(328, 232);
			this.mouseButton.Name = "mouseButton";
			this.mouseButton.TabIndex = 13;
			this.mouseButton.Text = "Bind Button";
			this.mouseButton.Click += new System.EventHandler(this.mouseButton_Click);
			// 
			// mouseComboBox
			// 
			this.mouseComboBox.Location = new System.Drawing.Point(320, 200);
			this.mouseComboBox.Name = "mouseComboBox";
			this.mouseComboBox.Size = new System.Drawing.Size(104, 21);
			this.mouseComboBox.TabIndex = 12;
			this.mouseComboBox.Text = "<Action>";
			// 
			// mouseTextBox
			// 
			this.mouseTextBox.Location = new System.Drawing.Point(320, 168);
			this.mouseTextBox.Name = "mouseTextBox";
			this.mouseTextBox.TabIndex = 11;
			this.mouseTextBox.Text = "<Button Name>";
			// 
			// joystickButton
			// 
			this.joystickButton.Location = new System.Drawing.Point(328, 360);
			this.joystickButton.Name = "joystickButton";
			this.joystickButton.TabIndex = 16;
			this.joystickButton.Text = "Bind Button";
			this.joystickButton.Click += new System.EventHandler(this.joystickButton_Click);
			// 
			// joystickComboBox
			// 
			this.joystickComboBox.Location = new System.Drawing.Point(320, 328);
			this.joystickComboBox.Name = "joystickComboBox";
			this.joystickComboBox.Size = new System.Drawing.Size(104, 21);
			this.joystickComboBox.TabIndex = 15;
			this.joystickComboBox.Text = "<Action>";
			// 
			// joystickTextBox
			// 
			this.joystickTextBox.Location = new System.Drawing.Point(320, 296);
			this.joystickTextBox.Name = "joystickTextBox";
			this.joystickTextBox.TabIndex = 14;
			this.joystickTextBox.Text = "<Button Name>";
			// 
			// InputTester
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 446);
			this.Controls.Add(this.joystickButton);
			this.Controls.Add(this.joystickComboBox);
			this.Controls.Add(this.joystickTextBox);
			this.Controls.Add(this.mouseButton);
			this.Controls.Add(this.mouseComboBox);
			this.Controls.Add(this.mouseTextBox);
			this.Controls.Add(this.keyButton);
			this.Controls.Add(this.keyComboBox);
			this.Controls.Add(this.keyTextBox);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.joystickLabel);
			this.Controls.Add(this.mouseLabel);
			this.Controls.Add(this.keyboardLabel);
			this.Controls.Add(this.joystickDisplay);
			this.Controls.Add(this.mouseDisplay);
			this.Controls.Add(this.keyboardDisplay);
			this.Name = "InputTester";
			this.Text = "InputTester";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Drains each engine queue about once a second and shows the events. The form's controls
		/// belong to the window's thread, so this worker thread has that thread show and clear
		/// them.
		/// </summary>
		private void LoopAndListen() {
			engine.StartListening();
			while (true) {
				Invoke(new MethodInvoker(ShowEvents));

				// for demonstration purposes let's print all the events that
				// were recorded in a second, and then clear the display for
				// the next second so we can actually see the events.
				// we also let the display clear for a second so we can see the
				// next second of events too
				System.Threading.Thread.Sleep(1000);
				Invoke(new MethodInvoker(ClearDisplays));
			}
		}

		private void ShowEvents() {
			String buttonName;
			String buttonAction;
				ArrayList events;
				// Each read empties the engine queue, so an event is shown once; events that
				// arrive during the one-second sleep are shown on the next pass.
				events = engine.KeyboardEventQueue;
				foreach (Object curEvent in events) {
					keyboardDisplay.AppendText(curEvent + " ");
					// Only button events are looked up; movement events are shown but bound to
					// nothing.
					if (curEvent is KeyboardButtonPressEvent) {
						buttonName = ((KeyboardButtonPressEvent)curEvent).Name;
						// The event's Name is the binding key, so the text typed next to Bind Key
						// must equal that name exactly.
						buttonAction = engine.getKeyAction(buttonName);
						performAction(buttonAction, keyboardDisplay);
					}
				}
				
				events = engine.MouseEventQueue;
				foreach (Object curEvent in events) {
					mouseDisplay.AppendText(curEvent + " ");
					if (curEvent is MouseButtonPressEvent) {
						buttonName = ((MouseButtonPressEvent)curEvent).Name;
						buttonAction = engine.getMouseButtonAction(buttonName);
						performAction(buttonAction, mouseDisplay);
					}
				}
				
				events = engine.JoystickEventQueue;
				foreach (Object curEvent in events) {
					joystickDisplay.AppendText(curEvent + " ");
					if (curEvent is JoystickButtonPressEvent) {
						buttonName = ((JoystickButtonPressEvent)curEvent).Name;
						buttonAction = engine.getJoystickButtonAction(buttonName);
						performAction(buttonAction, joystickDisplay);
					}
				}
		}

		private void ClearDisplays() {
				keyboardDisplay.Text = "";
				mouseDisplay.Text = "";
				joystickDisplay.Text = "";
		}
		
		/// <summary>
		/// Called once per button event, so the last button event in a batch decides the colour: a
		/// bound "Red" followed by an unbound button ends white. "Green" gives Lime.
		/// </summary>
		private void performAction(String action, TextBox display) {
			if (action == "Red") {
				display.BackColor = Color.Red;
			} else if (action == "Blue") {
				display.BackColor = Color.Blue;
			} else if (action == "Green") {
				display.BackColor = Color.Lime;
			} else if (action == "Yellow") {
				display.BackColor = Color.Yellow;
			} else if (action == "Magenta") {
				display.BackColor = Color.Magenta;
			} else {
				display.BackColor = Color.White;
			}
		}
		
		private String getFirstKeyInput(String input) {
			// Assumes the text starts with "Keyboard:" and cuts that prefix, then any leading
			// spaces. "Keyboard: A B" becomes "A B" and yields "A"; "Keyboard: A" has no later
			// space and yields null.
			input = input.Substring("Keyboard:".Length, input.Length - "Keyboard:".Length);
			input = input.TrimStart(' ');
			if (input.IndexOf(" ") > 0) {
				input = input.Substring(0, input.IndexOf(" "));
				return input;
			} else {
				return null;
			}
		}
		
		private String getFirstButtonInput(String input) {
			int location = input.IndexOf("Button:");
			// A match at index 0 counts as not found. For "Mouse Button: 0 Button: 1" the match is
			// at 6 and the rest after the label is " 0 Button: 1"; cutting at the next label
			// leaves " 0 ", and trimming gives "0".
			if (location > 0) {
				location += "Button:".Length;
				input = input.Substring(location, input.Length - location);
				if (input.IndexOf("Button:") > 0) {
					input = input.Substring(0, input.IndexOf("Button:"));
				}
				input = input.Trim();
				return input;
			} else {
				return null;
			}
		}
		
		// called by the form, this method stops the device-gathering thread from running
		public void stopListening() {
			// Acts only when this form started a worker. It stops the engine's poll thread before
			// aborting the worker, and clearing the field lets Start Listening run again.
			if (listenLoopThread != null) {
				engine.StopListening();
				listenLoopThread.Abort();
				listenLoopThread = null;
			}
		}
		
		// starts the device-gathering thread
		public void startListening() {
			// A second press while the worker is running does nothing.
			if (listenLoopThread == null) {
				listenLoopThread = new System.Threading.Thread(new System.Threading.ThreadStart(LoopAndListen));
				listenLoopThread.Start();
			}
		}

		private void startButton_Click(object sender, System.EventArgs e) {
			startListening();
		}

		private void stopButton_Click(object sender, System.EventArgs e) {
			stopListening();
		}

		private void keyButton_Click(object sender, System.EventArgs e) {
			// SelectedItem is null when nothing has been picked, so a bare click, like "<DO
			// NOTHING>", passes a null action and removes any binding for the typed name.
			String action = (String)keyComboBox.SelectedItem;
			if (action == "<DO NOTHING>") {
				action = null;
			}
			engine.bindKey(keyTextBox.Text, action);
		}

		private void mouseButton_Click(object sender, System.EventArgs e) {
			// Mouse buttons are bound by index text, such as "0" for the first button, which is
			// how the engine's no-argument getMouseButtonAction names them.
			String action = (String)mouseComboBox.SelectedItem;
			if (action == "<DO NOTHING>") {
				action = null;
			}
			engine.bindMouseButton(mouseTextBox.Text, action);
		}

		private void joystickButton_Click(object sender, System.EventArgs e) {
			String action = (String)joystickComboBox.SelectedItem;
			if (action == "<DO NOTHING>") {
				action = null;
			}
			engine.bindJoystickButton(joystickTextBox.Text, action);
		}
	}
}
