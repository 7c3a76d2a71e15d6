/*
 * Turns polled keyboard, mouse and joystick state into button events and appends them to a queue
 * supplied by the caller. Each poll is compared against the buttons that were down on the previous
 * call. A button that is down now but was not before gets the first flag set, one down both times
 * gets the second, and one no longer down gets the third. Each device keeps its own previous-down
 * list, so one instance must see every successive poll of a device. Movement is queued only when
 * some delta is nonzero.
 */
using System;
using System.Collections;
using Tortadex.Input.ButtonEvents;
using Tortadex.Input.MovementEvents;
using Microsoft.DirectX.DirectInput;

namespace Tortadex.Input
{
	/// <summary>
	/// 這個類別把原始的按鍵與滑鼠資料轉換成我們的Button與Movement Event並且依照Press跟Hold事件排序丟進佇列中。
	/// 使用方式：
	/// Input input = Engine.Instance.Input;
	/// QueueEventSorter queueEventSorter = new QueueEventSorter();
	/// queueEventSorter.AddKeyboardEvents(input.EventQueue, input.KeyboardState());
	/// 
	/// </summary>
	/// <version>Alpha 1 Revision 5</version>
	public class QueueEventSorter
	{
		#region 輸入(Input)方法 

		/// <summary>
		/// Returns the list it was given, with press or hold events appended in key order and
		/// release events after them. An empty array releases every key held on the last call. A
		/// key listed twice yields a press and then a hold, because its first occurrence is already
		/// added to the previous list.
		/// </summary>
		public ArrayList AddKeyboardEvents(ArrayList queue, Key[] events)
		{
			ArrayList currentKeydownList = new ArrayList();
			foreach (Key key in events)
			{
				currentKeydownList.Add(key.ToString());
				if (previousKeyboardDownList.Contains(key.ToString()))
				{
					queue.Add(new KeyboardButtonPressEvent(key.ToString(), false, true, false));
				}
				else
				{
					previousKeyboardDownList.Add(key.ToString());
					queue.Add(new KeyboardButtonPressEvent(key.ToString(), true, false, false));
				}
			}
			foreach (string key in previousKeyboardDownList)
			{
				if (!currentKeydownList.Contains(key))
				{
					queue.Add(new KeyboardButtonPressEvent(key, false, false, true));
				}
			}
			// Replacing the list here is what makes the next call treat these keys as held and the
			// missing ones as released.
			previousKeyboardDownList = currentKeydownList;
			return queue;
		}

		public ArrayList AddMouseEvents(ArrayList queue, byte[] events)
		{
			ArrayList currentMousedownList = new ArrayList();
			for (int i = 0; i < events.Length; i++)
			{
				string mouseButton = "Button:" + i;
				// Any nonzero byte counts as down, and the index becomes the name, so index 2 is
				// "Button:2".
				if (events[i] != 0)
				{
					currentMousedownList.Add(mouseButton);
					if (previousMouseDownList.Contains(mouseButton))
					{
						queue.Add(new MouseButtonPressEvent(mouseButton, false, true, false));
					}
					else
					{
						previousMouseDownList.Add(mouseButton);
						queue.Add(new MouseButtonPressEvent(mouseButton, true, false, false));
					}
				}
			}
			foreach (string key in previousMouseDownList)
			{
				if (!currentMousedownList.Contains(key))
				{
					queue.Add(new MouseButtonPressEvent(key, false, false, true));
				}
			}
			previousMouseDownList = currentMousedownList;
			return queue;
		}

		public ArrayList AddJoystickEvents(ArrayList queue, byte[] events)
		{
			ArrayList currentJoystickdownList = new ArrayList();
			for (int i = 0; i < events.Length; i++)
			{
				// Names use the same form as mouse buttons but are only compared against the
				// joystick list.
				string joystickButton = "Button:" + i;
				if (events[i] != 0)
				{
					currentJoystickdownList.Add(joystickButton);
					if (previousJoystickDownList.Contains(joystickButton))
					{
						queue.Add(new JoystickButtonPressEvent(joystickButton, false, true, false));
					}
					else
					{
						previousJoystickDownList.Add(joystickButton);
						queue.Add(new JoystickButtonPressEvent(joystickButton, true, false, false));
					}					
				}
			}
			foreach (string key in previousJoystickDownList)
			{
				if (!currentJoystickdownList.Contains(key))
				{
					queue.Add(new JoystickButtonPressEvent(key, false, false, true));
				}
			}
			previousJoystickDownList = currentJoystickdownList;
			return queue;
		}

		public ArrayList AddMouseMovementEvent(ArrayList queue, int dx, int dy, int dz)
		{
			// A poll with no motion on any axis adds nothing and leaves the queue unchanged.
			if (dx != 0 || dy != 0 || dz != 0)
			{
				queue.Add(new MouseMovementEvent(dx, dy, dz));
			}
			return queue;
		}

		public ArrayList AddJoystickMovementEvent(ArrayList queue, int dx, int dy, int dz)
		{
			if (dx != 0 || dy != 0 || dz != 0)
			{
				queue.Add(new JoystickMovementEvent(dx, dy, dz));
			}
			return queue;
		}

		#endregion

		#region 欄位(Fields) 
		
		/// <summary>    
		/// 這個欄位記錄了沒有被釋放的按鍵    
		/// </summary>    
		/// <remarks>    
		/// 這個欄位紀錄了每一個因為KeyUp Event出現而必須被再度丟入佇列中標記為Hold Event的按鍵。    
		/// </remarks>
		private ArrayList previousKeyboardDownList = new ArrayList();
		/// <summary>
		/// Mouse button names that were down on the previous AddMouseEvents call, replaced at the
		/// end of each call.
		/// </summary>
		private ArrayList previousMouseDownList = new ArrayList();
		private ArrayList previousJoystickDownList = new ArrayList();

		#endregion
	}
}
