using System;

namespace BELTARIA.Agent.Common.Utilities
{
	[Serializable]
	public enum RatingValue
	{
		/// <summary>
		/// Excellent
		/// </summary>
		Excellent = 3,
		/// <summary>
		/// Acceptable
		/// </summary>
		Acceptable = 2,
		/// <summary>
		/// Poor 
		/// </summary>
		Poor = 1,
		/// <summary>
		/// None is 0 below Poor, so higher numbers mean a better rating.
		/// </summary>
		None = 0
	}
}
