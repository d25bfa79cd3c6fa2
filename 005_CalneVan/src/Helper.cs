using System;

namespace CalneVan
{
    /// <summary>
    /// Small service helpers (lost class).
    /// </summary>
    internal static class Helper
    {
        internal static Version GetServiceVersion()
        {
            return ServiceHelperUtil.ServiceVersion();
        }

        internal static string GetError(Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// Text of an exception for the clients (lost class).
    /// </summary>
    internal static class ExceptionUtil
    {
        internal static string DisplayMessage(Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// Exception.GetErrorMessage() used by the help-desk operations (lost extension).
    /// </summary>
    internal static class ExceptionExtensions
    {
        internal static string GetErrorMessage(this Exception ex)
        {
            return ex.Message;
        }
    }
}
