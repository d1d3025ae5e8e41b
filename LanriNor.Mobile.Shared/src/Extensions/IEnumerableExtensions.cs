/*
 * Adds a List-style ForEach to any sequence; a null sequence does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanriNor.Mobile.Shared.Extensions
{
    public static class IEnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            if (items == null)
            {
                return;
            }
            // Copying first lets the action change the source list without breaking enumeration.
            foreach (var item in items.ToList())
            {
                action(item);
            }
        }
    }
}
