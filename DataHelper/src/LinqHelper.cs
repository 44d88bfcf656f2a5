/*
 * Yields the first element seen for each distinct key, in source order and lazily. The public
 * overloads check their arguments and then hand off to a separate iterator, so null arguments
 * throw at the call rather than at the first enumeration.
 */
using System;
using System.Collections.Generic;

namespace DataHelper
{
    /// <summary>
    /// This file implements the DistinctBy filter type methods for use in the Linq extension methods.
    /// 
    /// Based upon documentation at: http://stackoverflow.com/questions/2049168/use-linq-distinct-operator-but-with-column-selection
    /// </summary>
    public static class LinqHelper
    {
        public static System.Collections.Generic.IEnumerable<TSource> DistinctBy<TSource, TKey>(this System.Collections.Generic.IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector)
        {
            // A null comparer makes the HashSet use the default equality comparer for the key
            // type.
            return DistinctBy<TSource, TKey>(source, keySelector, null);
        }

        public static System.Collections.Generic.IEnumerable<TSource> DistinctBy<TSource, TKey>(this System.Collections.Generic.IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector, System.Collections.Generic.IEqualityComparer<TKey> comparer)
        {
            if (source == null) throw new System.ArgumentNullException("source");
            if (keySelector == null) throw new System.ArgumentNullException("keySelector");
            return DistinctByImpl<TSource, TKey>(source, keySelector, comparer);
        }

        private static System.Collections.Generic.IEnumerable<TSource> DistinctByImpl<TSource, TKey>(System.Collections.Generic.IEnumerable<TSource> source, System.Func<TSource, TKey> keySelector, System.Collections.Generic.IEqualityComparer<TKey> comparer)
        {
            // The set grows by one entry per distinct key for as long as enumeration continues.
            System.Collections.Generic.HashSet<TKey> knownKeys = new System.Collections.Generic.HashSet<TKey>(comparer);

            foreach (TSource element in source)
            {
                // Add returns false for a key already present, so keys A, B, A yield only the
                // first and second elements.
                if (knownKeys.Add(keySelector(element)))
                    yield return element;
            }
        }
    }
}
