/*
 * Creates random GUIDs one after another and returns the first whose string form begins with the
 * given prefix.
 */
using System;

namespace VersusApp
{
    public static class GuidHelper
    {
        public static Guid MakeGuidStartingWith(string start)
        {
            while (true)
            {
                var g = Guid.NewGuid();
                if (g.ToString().StartsWith(start))
                    return g;
            }
        }
    }
}
