using System.Collections.Generic;

namespace SYTAREX.Services
{
	/// <summary>
	/// Recent-items list capped at MaxItems: a duplicate is ignored and keeps its place, and when
	/// full the oldest item at index 0 is dropped.
	/// </summary>
	class FavoriteList<T> : List<T>
	{
		public int MaxItems = 10;
		/// <summary>
		/// This hides List.Add rather than overriding it, so a call made through a List&lt;T&gt;
		/// reference skips both the cap and the duplicate check.
		/// </summary>
		public void Add(T item)
		{
			if (Contains(item))
			{
				return;
			}
			// Equality is tested rather than greater-than, so after MaxItems is lowered below
			// Count the list is no longer trimmed.
			if (Count == MaxItems)
			{
				RemoveAt(0);
			}
			base.Add(item);
		}
	}
}
