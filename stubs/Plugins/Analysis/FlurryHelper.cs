// Stand-in for the maker's Flurry analytics wrapper SyreVik.Analysis.FlurryHelper: logs the session
// it would start.
using UnityEngine;

namespace SyreVik.Analysis
{
    public static class FlurryHelper
    {
        public static void Init()
        {
            Debug.Log("Flurry: would start an analytics session");
        }
    }
}
