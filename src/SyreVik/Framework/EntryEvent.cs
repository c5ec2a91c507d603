namespace SyreVik.Framework
{
    /// <summary>
    /// Events that EntryPointHelper sends to the scene's entry point.
    /// </summary>
    public enum EntryEvent
    {
        /// <summary>
        /// Leave the scene for the one whose name is the event's data.
        /// </summary>
        UI_GO_NEXT_SCENE,
    }
}
