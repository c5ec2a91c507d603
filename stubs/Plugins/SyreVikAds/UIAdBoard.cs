// Stand-in for the maker's ad board SyreVik.Ads.UIAdBoard: logs that it would hide.
using UnityEngine;

namespace SyreVik.Ads
{
    public static class UIAdBoard
    {
        public static void Hide()
        {
            Debug.Log("UIAdBoard: hidden");
        }
    }
}
