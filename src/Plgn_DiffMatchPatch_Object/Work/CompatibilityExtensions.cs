/*
 * Splice removes count items at start, inserts the given objects there and returns the removed
 * ones; JavaSubstring takes an end index, not a length.
 */
using System.Collections.Generic;

namespace Plgn_DiffMatchPatch_Object.Work
{
    static class CompatibilityExtensions
    {
        public static List<T> Splice<T>(this List<T> input, int start, int count, params T[] objects)
        {
            List<T> deletedRange = input.GetRange(start, count);
            input.RemoveRange(start, count);
            input.InsertRange(start, objects);

            return deletedRange;
        }

        public static string JavaSubstring(this string s, int begin, int end)
        {
            return s.Substring(begin, end - begin);
        }
    }
}
