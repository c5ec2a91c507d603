/*
 * Constant anchor names passed to ShowPanel. UIAnchorTk2d.GetSide compares anchor names against
 * these same literal strings, so if a value here changes, that anchor falls back to the centre.
 */
using UnityEngine;

namespace SyreVik.UI
{
    public class UIAnchorName
    {
        public const string BOTTOM          = "AnchorBottom";
        public const string BOTTOM_LEFT     = "AnchorBottomLeft";
        public const string BOTTOM_RIGHT    = "AnchorBottomRight";

        public const string CENTER          = "AnchorCenter";
        public const string CENTER_LEFT     = "AnchorCenterLeft";
        public const string CENTER_RIGHT    = "AnchorCenterRight";

        public const string TOP             = "AnchorTop";
        public const string TOP_LEFT        = "AnchorTopLeft";
        public const string TOP_RIGHT       = "AnchorTopRight";
    }
}
