// Stand-in for Managed DirectX's DirectInput: only the members InputEngine and QueueEventSorter
// call. The keyboard and mouse report what is done in this program's windows, read through a
// Windows Forms message filter; the one game controller it lists reads centred and released
// unless Device.SetJoystickState is called.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
	public enum Key
	{
		/// <summary>
		/// Values here run from 0 in declaration order, unlike DirectInput, where each Key equals
		/// its keyboard scan code (Escape is 1).
		/// </summary>
		Escape, D1, D2, D3, D4, D5, D6, D7, D8, D9, D0, Minus, Equals, Back, Tab,
		Q, W, E, R, T, Y, U, I, O, P, LeftBracket, RightBracket, Return, LeftControl,
		A, S, D, F, G, H, J, K, L, SemiColon, Apostrophe, Grave, LeftShift, BackSlash,
		Z, X, C, V, B, N, M, Comma, Period, Slash, RightShift, Multiply, LeftAlt, Space, CapsLock,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		NumPad0, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
		UpArrow, LeftArrow, Right, DownArrow, Home, End, PageUp, PageDown, Insert, Delete
	}

	public enum DeviceClass { All, Keyboard, Pointer, GameControl }

	public enum EnumDevicesFlags { AllDevices, AttachedOnly }

	[Flags]
	public enum DeviceObjectTypeFlags { RelativeAxis = 1, AbsoluteAxis = 2, Axis = 3, PushButton = 4 }

	public enum ParameterHow { Device, ByOffset, ById }

	public struct InputRange
	{
		public int Min;
		public int Max;

		public InputRange(int min, int max)
		{
			Min = min;
			Max = max;
		}
	}

	public class NotAcquiredException : Exception
	{
		public NotAcquiredException() : base("The device is not acquired.") {}
	}

	public class SystemGuid
	{
		public static readonly Guid Keyboard = new Guid("6f1d2b61-d5a0-11cf-bfc7-444553540000");
		public static readonly Guid Mouse = new Guid("6f1d2b60-d5a0-11cf-bfc7-444553540000");
		internal static readonly Guid Joystick = new Guid("6f1d2b70-d5a0-11cf-bfc7-444553540000");
	}

	public class DeviceInstance
	{
		private Guid mGuid;

		internal DeviceInstance(Guid guid) { mGuid = guid; }

		public Guid InstanceGuid { get { return mGuid; } }
	}

	public class DeviceList : IEnumerable
	{
		private ArrayList mInstances = new ArrayList();

		internal void Add(DeviceInstance instance) { mInstances.Add(instance); }

		public IEnumerator GetEnumerator() { return mInstances.GetEnumerator(); }
	}

	public class Manager
	{
		public static DeviceList GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
		{
			DeviceList list = new DeviceList();
			// This gives one game controller for GameControl or All, whatever the flags, and never
			// a keyboard or mouse, unlike DirectInput, which enumerates the devices actually
			// present.
			if (deviceClass == DeviceClass.GameControl || deviceClass == DeviceClass.All)
				list.Add(new DeviceInstance(SystemGuid.Joystick));
			return list;
		}
	}

	public class DeviceObjectInstance
	{
		private int mObjectId;

		internal DeviceObjectInstance(int objectId) { mObjectId = objectId; }

		public int ObjectId { get { return mObjectId; } }
	}

	public class DeviceProperties
	{
		internal Hashtable Ranges = new Hashtable();

		public void SetRange(ParameterHow how, int obj, InputRange range)
		{
			// The how argument is ignored and obj is always taken as the id that AxisId builds,
			// unlike DirectInput, where ByOffset reads obj as a data-format offset.
			Ranges[obj] = range;
		}
	}

	public struct MouseState
	{
		internal int x, y, z;
		internal byte[] buttons;

		public int X { get { return x; } }
		public int Y { get { return y; } }
		public int Z { get { return z; } }

		public byte[] GetMouseButtons() { return buttons; }
	}

	public struct JoystickState
	{
		internal int x, y, z;
		internal byte[] buttons;

		public int X { get { return x; } }
		public int Y { get { return y; } }
		public int Z { get { return z; } }

		public byte[] GetButtons() { return buttons; }
	}

	public class Device
	{
		// Joystick axes as fractions of their range, -1 to 1, and its 32 buttons.
		private static float[] mg_JoystickAxes = new float[3];
		private static byte[] mg_JoystickButtons = new byte[32];
		private static readonly object mg_Lock = new object();

		private Guid mGuid;
		private bool mAcquired;
		private DeviceProperties mProperties = new DeviceProperties();

		public Device(Guid guid)
		{
			mGuid = guid;
			if (guid == SystemGuid.Keyboard || guid == SystemGuid.Mouse)
				WindowInput.Install();
		}

		/// <summary>
		/// Sets what the stand-in joystick reports: axes from -1 to 1 across their range, and
		/// its buttons (non-zero is down).
		/// </summary>
		public static void SetJoystickState(float x, float y, float z, byte[] buttons)
		{
			lock (mg_Lock)
			{
				mg_JoystickAxes = new float[] { x, y, z };
				mg_JoystickButtons = (byte[])buttons.Clone();
			}
		}

		/// <summary>
		/// Acquire always succeeds here and the device is never lost, unlike DirectInput, where
		/// acquiring can fail and a device can be lost when focus changes.
		/// </summary>
		public void Acquire() { mAcquired = true; }

		public DeviceProperties Properties { get { return mProperties; } }

		public IEnumerable Objects
		{
			get
			{
				ArrayList objects = new ArrayList();
				if (mGuid == SystemGuid.Joystick)
				{
					for (int axis = 0; axis < 3; axis++)
						objects.Add(new DeviceObjectInstance(AxisId(axis)));
					for (int button = 0; button < mg_JoystickButtons.Length; button++)
						objects.Add(new DeviceObjectInstance((button << 8) | (int)DeviceObjectTypeFlags.PushButton));
				}
				return objects;
			}
		}

		private void CheckAcquired()
		{
			if (!mAcquired)
				throw new NotAcquiredException();
		}

		public Key[] GetPressedKeys()
		{
			CheckAcquired();
			return WindowInput.PressedKeys();
		}

		public MouseState CurrentMouseState
		{
			get
			{
				CheckAcquired();
				return WindowInput.TakeMouseState();
			}
		}

		public JoystickState CurrentJoystickState
		{
			get
			{
				CheckAcquired();
				JoystickState state = new JoystickState();
				lock (mg_Lock)
				{
					state.x = AxisValue(0);
					state.y = AxisValue(1);
					state.z = AxisValue(2);
					state.buttons = (byte[])mg_JoystickButtons.Clone();
				}
				return state;
			}
		}

		private static int AxisId(int axis)
		{
			return (axis << 8) | (int)DeviceObjectTypeFlags.AbsoluteAxis;
		}

		private int AxisValue(int axis)
		{
			InputRange range = new InputRange(0, 65535);
			object set = mProperties.Ranges[AxisId(axis)];
			if (set != null)
				range = (InputRange)set;
			float fraction = Math.Max(-1f, Math.Min(1f, mg_JoystickAxes[axis]));
			return (int)Math.Round((range.Min + range.Max) / 2.0 + fraction * (range.Max - range.Min) / 2.0);
		}
	}

	/// <summary>
	/// Watches the program's window messages for keys and the mouse.
	/// </summary>
	internal class WindowInput : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
		private const int WM_MOUSEMOVE = 0x200, WM_MOUSEWHEEL = 0x20A;

		private static WindowInput mg_Instance;
		private static readonly object mg_Lock = new object();

		private ArrayList mKeys = new ArrayList();
		private byte[] mButtons = new byte[8];
		private int mDX, mDY, mDZ;
		private Point mLastPosition = Control.MousePosition;

		internal static void Install()
		{
			lock (mg_Lock)
			{
				if (mg_Instance != null)
					return;
				mg_Instance = new WindowInput();
			}
			Application.AddMessageFilter(mg_Instance);
		}

		internal static Key[] PressedKeys()
		{
			lock (mg_Lock)
			{
				return (Key[])mg_Instance.mKeys.ToArray(typeof(Key));
			}
		}

		internal static MouseState TakeMouseState()
		{
			lock (mg_Lock)
			{
				MouseState state = new MouseState();
				state.x = mg_Instance.mDX;
				state.y = mg_Instance.mDY;
				state.z = mg_Instance.mDZ;
				state.buttons = (byte[])mg_Instance.mButtons.Clone();
				mg_Instance.mDX = mg_Instance.mDY = mg_Instance.mDZ = 0;
				return state;
			}
		}

		private static object ToKey(Keys keys)
		{
			switch (keys)
			{
				case Keys.Left: return Key.LeftArrow;
				case Keys.Right: return Key.Right;
				case Keys.Up: return Key.UpArrow;
				case Keys.Down: return Key.DownArrow;
				case Keys.ControlKey: case Keys.LControlKey: return Key.LeftControl;
				case Keys.ShiftKey: case Keys.LShiftKey: return Key.LeftShift;
				case Keys.Menu: case Keys.LMenu: return Key.LeftAlt;
				case Keys.Enter: return Key.Return;
				// Several Keys names share one value (OemSemicolon is Oem1, PageUp is Prior, ...).
				case Keys.Oemcomma: return Key.Comma;
				case Keys.OemPeriod: return Key.Period;
				case Keys.OemMinus: return Key.Minus;
				case Keys.Oemplus: return Key.Equals;
				case Keys.OemOpenBrackets: return Key.LeftBracket;
				case Keys.OemCloseBrackets: return Key.RightBracket;
				case Keys.OemSemicolon: return Key.SemiColon;
				case Keys.OemQuotes: return Key.Apostrophe;
				case Keys.Oemtilde: return Key.Grave;
				case Keys.OemPipe: case Keys.OemBackslash: return Key.BackSlash;
				case Keys.OemQuestion: return Key.Slash;
				case Keys.PageUp: return Key.PageUp;
				case Keys.PageDown: return Key.PageDown;
			}
			string name = keys.ToString();
			if (Enum.IsDefined(typeof(Key), name))
				return Enum.Parse(typeof(Key), name);
			return null;
		}

		public bool PreFilterMessage(ref Message m)
		{
			int msg = m.Msg;
			lock (mg_Lock)
			{
				if (msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN || msg == WM_KEYUP || msg == WM_SYSKEYUP)
				{
					object key = ToKey((Keys)(int)m.WParam);
					if (key == null)
						return false;
					bool down = (msg == WM_KEYDOWN || msg == WM_SYSKEYDOWN);
					if (down && !mKeys.Contains(key))
						mKeys.Add(key);
					else if (!down)
						mKeys.Remove(key);
				}
				else if (msg == WM_MOUSEMOVE)
				{
					Point position = Control.MousePosition;
					mDX += position.X - mLastPosition.X;
					mDY += position.Y - mLastPosition.Y;
					mLastPosition = position;
				}
				else if (msg == WM_MOUSEWHEEL)
				{
					mDZ += (short)(((long)m.WParam >> 16) & 0xFFFF);
				}
				else if (msg >= 0x201 && msg <= 0x209)
				{
					// Left, right and middle button: down, up and double-click messages.
					int button = (msg - 0x201) / 3;
					int kind = (msg - 0x201) % 3;
					mButtons[button] = (byte)(kind == 1 ? 0 : 0x80);
				}
			}
			return false;
		}
	}
}
