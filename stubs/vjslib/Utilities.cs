// Stand-in for the J# runtime (vjslib): only the members this project calls.
using System;

namespace com.ms.vjsharp.util
{
	public class Utilities
	{
		/// <summary>
		/// Java's float to int conversion: truncates toward zero, NaN gives 0 and values outside
		/// the int range saturate.
		/// </summary>
		public static int floatToInt(float f)
		{
			if (float.IsNaN(f))
				return 0;
			if (f >= int.MaxValue)
				return int.MaxValue;
			if (f <= int.MinValue)
				return int.MinValue;
			return (int)f;
		}
	}
}
