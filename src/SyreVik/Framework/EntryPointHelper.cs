namespace SyreVik.Framework
{
    /// <summary>
    /// Sends entry events to the live entry point of the scene, through the GameManager's events
    /// named after them.
    /// </summary>
    public static class EntryPointHelper
    {
        /// <summary>
        /// Sends inEvent with inData (for UI_GO_NEXT_SCENE, the next scene's name).
        /// </summary>
        public static void SendEvent(EntryEvent inEvent, object inData)
        {
            GameManager.Instance.SendMessage(inEvent.ToString(), inData);
        }
    }
}
