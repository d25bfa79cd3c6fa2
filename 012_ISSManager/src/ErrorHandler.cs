using System;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace ISSManager
{
    /// <summary>
    /// Error Handler Class to handle the exception.
    /// </summary>
    public class ErrorHandler : IErrorHandler
    {
        #region IErrorHandler Members
        /// <summary>
        /// Provide a fault.
        /// </summary>
        /// <param name="error"></param>
        /// <param name="version"></param>
        /// <param name="fault"></param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            FaultException faultEx;

            // Create a fault
            faultEx = new FaultException(ClientResource.SERVER_ERROR_MESSAGE + error.Message);

            MessageFault messageFault = faultEx.CreateMessageFault();

            //Create a reply message
            fault = Message.CreateMessage(version, messageFault, "");


        }
        /// <summary>
        /// Handle error.
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool HandleError(Exception error)
        {
            // False leaves the error unhandled, so later handlers still run and WCF may abort the
            // session.
            return false;
        }
        #endregion
    }
}
