/*
 * Finds the element whose projected key is largest or smallest in a single forward pass. The
 * selector is called exactly once per element. A running best element and its key are kept and
 * replaced only on a strict improvement. The two-argument overloads pass Comparer<TKey>.Default to
 * the three-argument ones, which validate their arguments and consume the enumerator.
 */
namespace MoreLinq
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Extends LINQ with MaxBy and MinBy, which return the element whose projected key
	/// is the maximum or minimum of the sequence.
	/// </summary>
	static class MoreEnumerable
	{
		/// <summary>
		/// MaxBy returns the first element which yields the maximum value for a given projection.
		/// </summary>
		/// <typeparam name="TSource">Type of the source enumeration</typeparam>
		/// <typeparam name="TKey">Type of the projected element</typeparam>
		/// <param name="source">Source enumeration</param>
		/// <param name="selector">Selector to project the keys from the elements</param>
		/// <returns>The first element which produces the maximum value when projected</returns>
		public static TSource MaxBy<TSource, TKey>(
		this IEnumerable<TSource> source,
		Func<TSource, TKey> selector)
		{
			return source.MaxBy(selector, Comparer<TKey>.Default);
		}

		/// <summary>
		/// MaxBy returns the first element which yields the maximum value for a given projection.
		/// </summary>
		/// <typeparam name="TSource">Type of the source enumeration</typeparam>
		/// <typeparam name="TKey">Type of the projected element</typeparam>
		/// <param name="source">Source enumeration</param>
		/// <param name="selector">Selector to project the keys from the elements</param>
		/// <param name="comparer">Comparer to use to compare projected values</param>
		/// <returns>The first element which produces the maximum value when projected</returns>
		public static TSource MaxBy<TSource, TKey>(
		this IEnumerable<TSource> source,
		Func<TSource, TKey> selector,
		IComparer<TKey> comparer)
		{
			// These checks run as soon as the method is called, not on first enumeration, because
			// the method returns a value rather than yielding.
			if (source == null) throw new ArgumentNullException("source");
			if (selector == null) throw new ArgumentNullException("selector");
			if (comparer == null) throw new ArgumentNullException("comparer");

			// The using block disposes the enumerator even when the selector or comparer throws
			// partway through.
			using (IEnumerator<TSource> sourceIterator = source.GetEnumerator())
			{
				// An empty sequence throws instead of returning default(TSource), so callers must
				// supply at least one element.
				if (!sourceIterator.MoveNext())
				{
					throw new InvalidOperationException("Sequence contains no elements");
				}
				TSource max = sourceIterator.Current;
				TKey maxKey = selector(max);
				while (sourceIterator.MoveNext())
				{
					TSource candidate = sourceIterator.Current;
					TKey candidateProjected = selector(candidate);
					// The comparison is strict, so a tie keeps the earlier element. For example,
					// keys 3, 5, 5 return the element at index 1.
					if (comparer.Compare(candidateProjected, maxKey) > 0)
					{
						max = candidate;
						maxKey = candidateProjected;
					}
				}
				return max;
			}
		}

		/// <summary>
		/// MinBy returns the first element which yields the minimum value for a given projection.
		/// </summary>
		/// <typeparam name="TSource">Type of the source enumeration</typeparam>
		/// <typeparam name="TKey">Type of the projected element</typeparam>
		/// <param name="source">Source enumeration</param>
		/// <param name="selector">Selector to project the keys from the elements</param>
		/// <returns>The first element which produces the minimum value when projected</returns>
		public static TSource MinBy<TSource, TKey>(
		this IEnumerable<TSource> source,
		Func<TSource, TKey> selector)
		{
			return source.MinBy(selector, Comparer<TKey>.Default);
		}

		/// <summary>
		/// MinBy returns the first element which yields the minimum value for a given projection.
		/// </summary>
		/// <typeparam name="TSource">Type of the source enumeration</typeparam>
		/// <typeparam name="TKey">Type of the projected element</typeparam>
		/// <param name="source">Source enumeration</param>
		/// <param name="selector">Selector to project the keys from the elements</param>
		/// <param name="comparer">Comparer to use to compare projected values</param>
		/// <returns>The first element which produces the minimum value when projected</returns>
		public static TSource MinBy<TSource, TKey>(
		this IEnumerable<TSource> source,
		Func<TSource, TKey> selector,
		IComparer<TKey> comparer)
		{
			if (source == null) throw new ArgumentNullException("source");
			if (selector == null) throw new ArgumentNullException("selector");
			if (comparer == null) throw new ArgumentNullException("comparer");

			using (IEnumerator<TSource> sourceIterator = source.GetEnumerator())
			{
				if (!sourceIterator.MoveNext())
				{
					throw new InvalidOperationException("Sequence contains no elements");
				}
				TSource min = sourceIterator.Current;
				TKey minKey = selector(min);
				while (sourceIterator.MoveNext())
				{
					TSource candidate = sourceIterator.Current;
					TKey candidateProjected = selector(candidate);
					// The comparison is strict here as well. For example, keys 4, 1, 1 return the
					// element at index 1, not index 2.
					if (comparer.Compare(candidateProjected, minKey) < 0)
					{
						min = candidate;
						minKey = candidateProjected;
					}
				}
				return min;
			}
		}
	}
}
