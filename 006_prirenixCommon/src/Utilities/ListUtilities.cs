/*
 * Extension treating a null sequence the same as one with no elements.
 */
using System.Collections.Generic;
using System.Linq;

namespace prirenix.Common.Utilities
{
    public static class ListUtilities
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> list)
        {
            return (list == null || !list.Any());
        }
    }
}
