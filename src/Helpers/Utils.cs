using System.Collections.Generic;
using Selbetra.Models.Objects;

namespace Selbetra.Helpers
{
    public static class Utils
    {
        /// <summary>
        /// Marks the first and the last item so a repeater can style its edges; a single item is both.
        /// </summary>
        public static void InitRepeaterCollection<T>(IList<T> items) where T : RepeaterItem
        {
            if (items == null)
            {
                return;
            }

            for (var i = 0; i < items.Count; i++)
            {
                items[i].IsFirst = i == 0;
                items[i].IsLast = i == items.Count - 1;
            }
        }
    }
}
