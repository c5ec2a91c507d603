namespace SyreVik.Framework
{
    /// <summary>
    /// The failure of a WWWManager request.
    /// </summary>
    public class WWWError
    {
        /// <summary>
        /// Makes the error with the request's error text.
        /// </summary>
        public WWWError(string inMessage)
        {
            Message = inMessage;
        }

        /// <summary>
        /// The request's error text.
        /// </summary>
        public string Message
        {
            get;
            private set;
        }
    }
}
