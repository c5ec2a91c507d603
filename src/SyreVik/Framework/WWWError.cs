namespace SyreVik.Framework
{
    /// <summary>
    /// The failure of a WWWManager request (WWWManager logs its text).
    /// </summary>
    public class WWWError
    {
    }
}
