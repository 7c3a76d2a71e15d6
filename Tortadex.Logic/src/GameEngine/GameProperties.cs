using System;

namespace Tortadex.Logic.GameEngine
{
	/// <summary>
	/// Holds engine wide game properties.
	/// </summary>
	public class GameProperties
	{
		/// <summary>
		/// Both values start at 0 and are not range-checked.
		/// </summary>
		private float fHealth;
		private float fCollisionDamage;

		public float Health
		{
			get
			{
				return fHealth;
			}
			set
			{
				fHealth = value;
			}
		}

		public float CollisionDamage
		{
			get
			{
				return fCollisionDamage;
			}
			set
			{
				fCollisionDamage = value;
			}
		}

		/// <summary>
		/// Handy function. Prints all the internal game properties.
		/// </summary>
		public void PrintGameProperties()
		{
			// Writes the ToString output to standard output.
			System.Console.WriteLine(ToString());
		}

		public override string ToString() 
		{
			return "GameProperties:\n Health: "+fHealth+" CollisionDamage: "+fCollisionDamage+"";
		}
	}
}
