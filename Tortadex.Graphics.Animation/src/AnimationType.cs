/*
 * Fixed set of looping modes with a string form for storage, and FromString maps the names back to
 * the three shared instances.
 */
using System;

namespace Tortadex.Graphics.Animation 
{
	/// <summary>
	/// Enum-like class with three values, each named by its ToString.
	/// </summary>
	public class AnimationType
	{
		public static AnimationType None = new AnimationType("None");
		public static AnimationType LoopOnce = new AnimationType("LoopOnce");
		public static AnimationType LoopForever = new AnimationType("LoopForever");
		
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
		/// Matching is exact and case-sensitive, so any string other than the two loop names,
		/// "None" included, gives None. Comparing results with == works because the constructor is
		/// private.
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
