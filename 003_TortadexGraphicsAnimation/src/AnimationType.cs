using System;

namespace Tortadex.Graphics.Animation 
{
	/// <summary>
	/// Enum-like class; the three values are never assigned here, so all stay null unless set
	/// elsewhere.
	/// </summary>
	public class AnimationType
	{
		public static AnimationType None;
		public static AnimationType LoopOnce;
		public static AnimationType LoopForever;
		
		private  System.String name;
		
		private AnimationType(System.String n)
		{
			name = n;
		}
		
		public override System.String ToString()
		{
			return name;
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive; any other text gives None, and null throws.
		/// </summary>
		public static AnimationType FromString(System.String v)
		{
			if (v.Equals("LoopOnce"))
				return AnimationType.LoopOnce;
			if (v.Equals("LoopForever"))
				return AnimationType.LoopForever;
			return AnimationType.None;
		}
	}
}
