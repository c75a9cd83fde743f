/*
 * Marker attribute for properties only; it carries no data or behaviour.
 */
using System;

namespace BELTARIA.Agent.Common.Entities.ORMapping
{
    [Serializable]
	[AttributeUsage(AttributeTargets.Property)]
	public class UniqueAttribute:Attribute
	{
		public UniqueAttribute()
		{
		}
	}
}
