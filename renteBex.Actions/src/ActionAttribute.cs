/*
 * Marks a class as an action that ActionManager finds and loads by reflection.
 */
using System;

namespace renteBex.Actions
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ActionAttribute : Attribute
	{
		public ActionAttribute()
		{
		}
	}
}
