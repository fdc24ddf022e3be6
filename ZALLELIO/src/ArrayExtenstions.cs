/*
 * Extension helpers for numeric arrays and index enumeration. The in-place element-wise
 * operations, Normalize and the Dim helpers take sizes from GetUpperBound + 1, so they treat
 * arrays as starting at index 0. AllIndices builds one index range per dimension and feeds the
 * ranges to CartesianProduct. OrderedTuples and UnorderedTuples apply the same seed-and-Aggregate
 * product to n copies of one sequence. The statistics helpers compute population variance.
 * MaxByInRange_Pct uses MoreEnumerable.MaxBy to find a peak position as a fraction of the array
 * length.
 */
using MoreLinq;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALLELIO
{
	public static class ArrayExtenstions
	{
		/// <summary>
		/// Changes a in place. Bounds come from a, so b must be at least as large in both
		/// dimensions; any extra cells in b are ignored.
		/// </summary>
		public static void EWAdd(this float[,] a, float[,] b)
		{
			int n0 = a.GetUpperBound(0) + 1;
			int n1 = a.GetUpperBound(1) + 1;
			for (int i = 0; i < n0; i++)
				for (int j = 0; j < n1; j++)
					a[i, j] += b[i, j];
		}

		public static void EWSub(this float[,] a, float[,] b)
		{
			int n0 = a.GetUpperBound(0) + 1;
			int n1 = a.GetUpperBound(1) + 1;
			for (int i = 0; i < n0; i++)
				for (int j = 0; j < n1; j++)
					a[i, j] -= b[i, j];
		}

		public static void EWMul(this float[,] a, float b)
		{
			int n0 = a.GetUpperBound(0) + 1;
			int n1 = a.GetUpperBound(1) + 1;
			for (int i = 0; i < n0; i++)
				for (int j = 0; j < n1; j++)
					a[i, j] *= b;
		}

		public static int Dim1<T>(this T[,] a)
		{
			return a.GetUpperBound(0) + 1;
		}

		public static int Dim2<T>(this T[,] a)
		{
			return a.GetUpperBound(1) + 1;
		}

		public static int Dim1<T>(this T[,,] a)
		{
			return a.GetUpperBound(0) + 1;
		}

		public static int Dim2<T>(this T[,,] a)
		{
			return a.GetUpperBound(1) + 1;
		}

		public static int Dim3<T>(this T[,,] a)
		{
			return a.GetUpperBound(2) + 1;
		}

		/// <summary>
		/// Returns all possible index combinations.
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		public static IEnumerable<int[]> AllIndices(this Array a)
		{
			// Uses each dimension's real lower and upper bound, and the last dimension varies
			// fastest. For example, a 2x3 array yields {0,0}, {0,1}, {0,2}, {1,0}, and so on. The
			// sequence is lazy.
			return Enumerable.Range(0, a.Rank).Select(i =>
				Enumerable.Range(a.GetLowerBound(i), (a.GetUpperBound(i) - a.GetLowerBound(i) + 1))).CartesianProduct().Select(v => v.ToArray());
		}

		/// <summary>
		/// Returns all possible indices with some indices fixed (one index per dimension)
		/// </summary>
		/// <param name="a"></param>
		/// <param name="setIndices"></param>
		/// <returns></returns>
		public static IEnumerable<int[]> AllIndices(this Array a, IDictionary<int, int> setIndices)
		{
			// A dimension that appears as a key is pinned to that single value, which is not
			// checked against the array bounds.
			return Enumerable.Range(0, a.Rank).Select(i =>
				!setIndices.ContainsKey(i) ? Enumerable.Range(a.GetLowerBound(i), (a.GetUpperBound(i) - a.GetLowerBound(i) + 1)) : new[] { setIndices[i] }).CartesianProduct().Select(v => v.ToArray());
		}

		public static IEnumerable<int[]> AllIndices(this Array a, IDictionary<int, int[]> restrictIndices)
		{
			// A restricted dimension enumerates exactly the given indices, in their given order.
			return Enumerable.Range(0, a.Rank).Select(i =>
				!restrictIndices.ContainsKey(i) ? Enumerable.Range(a.GetLowerBound(i), (a.GetUpperBound(i) - a.GetLowerBound(i) + 1)) : restrictIndices[i]).CartesianProduct().Select(v => v.ToArray());
		}

		public static IEnumerable<IEnumerable<T>> CartesianProduct<T>(this IEnumerable<IEnumerable<T>> input)
		{
			// The seed is one empty tuple, so an empty input yields one empty tuple, and any empty
			// inner sequence yields no tuples. Each tuple is a lazy Concat chain.
			IEnumerable<IEnumerable<T>> emptyProduct = new List<IEnumerable<T>> { Enumerable.Empty<T>() };
			return input.Aggregate(emptyProduct, (acc, n) =>
			  from accseq in acc
			  from item in n
			  select accseq.Concat(new[] { item }));
		}

		public static void CartesianProductParallelForAll<T>(this IEnumerable<IEnumerable<T>> items, Action<T[]> action)
		{
			// convert list to a parallel enumeration exploder...
			// ReSharper disable once PossibleMultipleEnumeration
			var allVals = items.Select(x => x.ToArray()).ToArray();
			var lens = allVals.Select(x => x.Count()).ToArray();

			// The tuple count is the product of the lengths, computed in int arithmetic.
			var nItems = lens.Aggregate(1, (xx, curr) => xx * curr);

			var indLen = lens.Length;
			// Each worker gets its own buffer, which it reuses for every iteration. The action
			// therefore receives an array that is overwritten afterwards and must not keep it.
			// Calls run concurrently and in no fixed order.
			Parallel.For<T[]>(0, nItems, () => new T[indLen], (i, loop, vals) =>
			{
				int j = i;
				// inner loop == last iteration ("c" loop)
				for (int ij = indLen - 1; ij >= 0; ij--)
				{
					// Decodes i as a mixed-radix number, last dimension first. With lens {2,3} and
					// i=4: coord 4%3=1 and j=1, then coord 1%2=1, which gives (allVals[0][1],
					// allVals[1][1]).
					var coord = j % lens[ij];
					vals[ij] = allVals[ij][coord];
					j /= lens[ij];
				}
				action(vals);

				return vals;
			},
			_ => { });
		}

		public static void CartesianProductForAll<T>(this IEnumerable<IEnumerable<T>> items, Action<T[]> action)
		{
			// convert list to a parallel enumeration exploder...
			// ReSharper disable once PossibleMultipleEnumeration
			var allVals = items.Select(x => x.ToArray()).ToArray();

			// get dimensions:
			int[] nVals = allVals.Select(x => x.Count()).ToArray();

			int nDim = nVals.Length;
			// amount of times to run the loop:
			int nItems = nVals.Aggregate(1, (xx, curr) => xx * curr);

			// current indexes, counting from the end to the start (i.e. inner loop last to outer loop first)
			var currIndices = new int[nVals.Length];

			// current values (a single Cartesian item composition)
			var currVals = allVals.Select(x => x.FirstOrDefault()).ToArray();

			int nLim = nDim - 1;
			for (int i = 0; i < nItems; i++)
			{
				// call action on current vals:
				action(currVals);

				// Works like an odometer: the last index steps forward, and on wrap-around it
				// resets and carries left. With sizes {2,3}, after (0,2) the index becomes (1,0).
				for (int a = nLim; a >= 0; a--)
				{
					// increase index by 1 & reset to start if end reached
					currIndices[a]++;
					if (currIndices[a] == nVals[a])
					{
						// reset index to start
						currIndices[a] = 0;
						currVals[a] = allVals[a][0];
					}
					else
					{
						currVals[a] = allVals[a][currIndices[a]];
						break;
					}
				}
			}
		}

		/// <summary>
		/// Drops any item that already appears in the prefix, compared by Contains. With {a,b}
		/// taken twice, only (a,b) and (b,a) remain.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> CartesianProductNoDups<T>(this IEnumerable<IEnumerable<T>> input)
		{
			IEnumerable<IEnumerable<T>> emptyProduct = new List<IEnumerable<T>> { Enumerable.Empty<T>() };
			return input.Aggregate(emptyProduct, (acc, n) =>
			  from accseq in acc
			  from item in n
			  where !accseq.Contains(item)
			  select accseq.Concat(new[] { item }));
		}

		public static IEnumerable<IEnumerable<T>> OrderedTuples<T>(this IEnumerable<T> l, int n, bool noDuplicates = true)
		{
			// Uses n copies of the same sequence, so n=0 yields one empty tuple.
			IEnumerable<IEnumerable<T>> combs = Enumerable.Range(0, n).Select(i => l);
			return noDuplicates ? combs.CartesianProductNoDups() : combs.CartesianProduct();
		}

		/// <summary>
		/// Always returns a list with ascending enumeration order
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="l"></param>
		/// <param name="n"></param>
		/// <param name="noDuplicates"></param>
		/// <returns></returns>
		public static IEnumerable<IEnumerable<T>> UnorderedTuples<T>(this IEnumerable<T> l, int n, bool noDuplicates = true)
		{
			if (!noDuplicates)
				throw new NotSupportedException();

			int m = l.Count();

			// IEnumerable<IEnumerable<Tuple<T, int>>>
			var zipped = Enumerable.Range(0, n).Select(i => l.Zip(Enumerable.Range(0, m), (a, b) => new Tuple<T, int>(a, b)));

			IEnumerable<IEnumerable<Tuple<T, int>>> emptyProduct = new List<IEnumerable<Tuple<T, int>>> { Enumerable.Empty<Tuple<T, int>>() };
			// Keeps only strictly increasing positions, so each combination appears once, in
			// source order. For example, {a,b,c} with n=2 gives (a,b), (a,c), (b,c).
			return zipped.Aggregate(emptyProduct, (acc, y) => from accseq in acc from item in y where !accseq.Any() || item.Item2 > accseq.Last().Item2 select accseq.Concat(new[] { item })).Select(x => x.Select(y => y.Item1));
		}

		public static IEnumerable<T[]> UnorderedTupleArrays<T>(this IEnumerable<T> l, int n, bool noDuplicates = true)
		{
			return l.UnorderedTuples(n, noDuplicates).Select(x => x.ToArray());
		}

		/// <summary>
		/// input is ordered and unique (i.e. a row in a distance triangle).
		/// toRemove is ordered and unique.
		/// Both lists should be ascending.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="l"></param>
		/// <param name="toRemove"></param>
		/// <returns></returns>
		public static IEnumerable<T> Except_Ordered<T>(this IEnumerable<T> l, IEnumerable<T> toRemove) where T : IComparable<T>
		{
			var lEnum = l.GetEnumerator();
			var removeEnum = toRemove.GetEnumerator();
			if (!removeEnum.MoveNext())
			{
				foreach (var item in l)
					yield return item;
			}
			else
			{
				bool removeActive = true;
				while (lEnum.MoveNext())
				{
					// Moves the removal cursor past values smaller than the current item. Once it
					// is exhausted, all remaining items pass through. For example, l {1,2,3,5}
					// minus {2,4,5} gives 1, 3. An equal item never advances the cursor, so
					// repeated equal items are all dropped.
					while (removeActive && lEnum.Current.CompareTo(removeEnum.Current) > 0)
					{
						removeActive = removeEnum.MoveNext();
					}
					if (!removeActive || lEnum.Current.CompareTo(removeEnum.Current) != 0)
					{
						yield return lEnum.Current;
					}
				}
			}
		}

		// normalize so far computed vectors.
		public static void Normalize(this float[,] a)
		{
			float totSum = 0f;
			for (int i = 0; i < a.Dim1(); i++)
				for (int j = 0; j < a.Dim2(); j++)
					totSum += a[i, j] * a[i, j];
			// Divides every cell by the Frobenius norm, the square root of the sum of squares. An
			// all-zero array gives 0/0, which is NaN in every cell.
			var norm = (float)Math.Sqrt(totSum);

			for (int i = 0; i < a.Dim1(); i++)
				for (int j = 0; j < a.Dim2(); j++)
					a[i, j] = a[i, j] / norm;
		}

		public static void NormalizeFloat(this Array a)
		{
			float totSum = 0f;
			foreach (var b in a.AllIndices())
			{
				// Unboxes to float, so any other element type throws InvalidCastException. Works
				// for any rank.
				var f = (float)a.GetValue(b);
				totSum += f * f;
			}
			var norm = (float)Math.Sqrt(totSum);

			foreach (var b in a.AllIndices())
				a.SetValue((float)a.GetValue(b) / norm, b);
		}

		public static float GetValueFloat(this Array a, params int[] index)
		{
			return (float)a.GetValue(index);
		}

		public static float SD(this float[] a)
		{
			return (float)Math.Sqrt(a.VAR());
		}

		public static float VAR(this float[] a)
		{
			var avg = a.Average();
			// Divides by N, which gives the population variance. An empty array makes Average
			// throw.
			return a.Select(x => (x - avg) * (x - avg)).Sum() / a.Length;
		}

		public static double SD(this double[] a)
		{
			return Math.Sqrt(a.VAR());
		}

		public static double VAR(this double[] a)
		{
			var avg = a.Average();
			return a.Select(x => (x - avg) * (x - avg)).Sum() / a.Length;
		}

		public static double SD(this IEnumerable<double> a)
		{
			return Math.Sqrt(a.VAR());
		}

		public static double VAR(this IEnumerable<double> a)
		{
			var avg = a.Average();
			// Enumerates the sequence three times: for Average, Sum and Count.
			return a.Select(x => (x - avg) * (x - avg)).Sum() / a.Count();
		}

		public static double MaxByInRange_Pct(this float[] a, double rangeMidPointPct, double rangeWidthPct = 0.1)
		{
			// return the relative value from the maximum out of the elements in the range (e.g. beginning to end dose emission):
			// convert to index:
			double begin = rangeMidPointPct - rangeWidthPct / 2;
			double end = rangeMidPointPct + rangeWidthPct / 2;

			// Clamps the window to [0, Length), with endInd exclusive. For Length 8, mid 0.5 and
			// width 0.5: begin 0.25 gives index 2 and end 0.75 gives index 6, so indices 2 to 5
			// are scanned. An empty window makes MaxBy throw, and ties return the earliest index.
			int beginInd = Math.Max(0, (int)Math.Floor(begin * a.Length));
			int endInd = Math.Min(a.Length, (int)Math.Ceiling(end * a.Length));
			int maxInd = Enumerable.Range(beginInd, endInd - beginInd).MaxBy(i => a[i]);

			return (double)maxInd / a.Length;
		}

		public static double Product(this IEnumerable<double> a)
		{
			// An empty sequence returns 1.
			return a.Aggregate(1d, (product, x) => x * product);
		}

		public static double Product<T>(this IEnumerable<T> a, Func<T, double> selector)
		{
			return a.Aggregate(1d, (product, x) => selector(x) * product);
		}
	}
}
