/*
 * Two enumerable checks: OnlyOne reads at most two elements to confirm exactly one exists, and
 * None negates Any.
 */
namespace System.Linq
{
    public static class LinqExtensions
    {
        public static bool OnlyOne<T>(this IEnumerable<T> enumerable)
        {
            var enumerator = enumerable.GetEnumerator();
            return enumerator.MoveNext() && !enumerator.MoveNext();
        }

        public static bool None<T>(this IEnumerable<T> enumerable)
        {
            return !enumerable.Any();
        }
    }
}
