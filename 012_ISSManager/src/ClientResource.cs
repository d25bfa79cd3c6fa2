namespace ISSManager
{
    /// <summary>
    /// Texts of the WCF layer (the resource class ErrorHandler reads was lost; the text is inferred from its use).
    /// </summary>
    internal static class ClientResource
    {
        /// <summary>
        /// Prefix of the fault text a client receives when an operation throws on the server.
        /// </summary>
        internal const string SERVER_ERROR_MESSAGE = "An error occurred on the server: ";
    }
}
