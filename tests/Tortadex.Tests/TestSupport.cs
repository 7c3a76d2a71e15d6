using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Xunit;

// The engine is made of singletons (GameEngine, InputEngine, SoundEngine, ...): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TortadexTests
{
	/// <summary>
	/// What the programs set up before they start, and calls into private members.
	/// </summary>
	static class Support
	{
		static Support()
		{
			AnimationFactory.setInstance(new GDIAnimationFactory());
		}

		public static void Init() { }

		public static string DataPath(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
		}

		public static string TempFile(string extension)
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
		}

		public static object Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		public static T Field<T>(object target, string name)
		{
			Type t = target.GetType();
			FieldInfo f = null;
			while (f == null && t != null) { f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public); t = t.BaseType; }
			return (T)f.GetValue(target);
		}

		public static Bitmap Plain(int w, int h, Color c)
		{
			Bitmap b = new Bitmap(w, h);
			using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
			return b;
		}

		/// <summary>
		/// Hands a window message to the program's message filters, as the message loop does.
		/// </summary>
		public static void Send(int msg, int wparam)
		{
			Message m = Message.Create(IntPtr.Zero, msg, (IntPtr)wparam, IntPtr.Zero);
			Application.FilterMessage(ref m);
		}

		public static void KeyDown(Keys k) { Send(0x100, (int)k); }
		public static void KeyUp(Keys k) { Send(0x101, (int)k); }

		public static bool WaitFor(Func<bool> condition, int millis = 5000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(millis);
			while (!condition())
			{
				if (DateTime.Now > end) return false;
				Thread.Sleep(10);
			}
			return true;
		}
	}
}
