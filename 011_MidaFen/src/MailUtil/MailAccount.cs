namespace GeneralLib.MailUtil
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Net.Mail;

    /// <summary>
    /// Class that encapsulates simple send operation
    /// </summary>	
    public class MailClient
    {
        /// <summary>
        /// To specify hostname
        /// </summary>
        private string hostName;

        /// <summary>
        /// To specify port number.
        /// </summary>
        private int portNumber;

        /// <summary>
        /// To specify from field in mail.
        /// </summary>
        private string loginMailId;

        /// <summary>
        /// To specify sender mail account password.
        /// </summary>
        private string password;

        /// <summary>
        /// To specify attached file path.
        /// </summary>
        private List<string> attachedFilesPath;

        /// <summary>
        /// To specify the client mailer connection object.
        /// </summary>
        private SmtpClient client;

        /// <summary>
        /// To specify wherher ssl should be enabled or not.
        /// </summary>
        private bool sslEnabed;

        /// <summary>
        /// To specify attachment object
        /// </summary>
        private Attachment attachment;

        /// <summary>
        /// Initializes a new instance of the MailClient class
        /// </summary>
        /// <param name="host">Mail server name</param>
        /// <param name="port">Mail server port number</param>
        /// <param name="loginAddress">Mail login address</param>
        /// <param name="password">Mail password</param>
        /// <param name="sslEnabed">SSL status</param>
        public MailClient(string host, int port, string loginAddress, string password, bool sslEnabed)
        {
            this.hostName = host;
            this.loginMailId = loginAddress;
            this.portNumber = port;
            this.password = password;
            this.sslEnabed = sslEnabed;
            this.client = new SmtpClient(this.hostName, this.portNumber);
            this.client.Credentials = new NetworkCredential(this.loginMailId, this.password);
            this.client.EnableSsl = sslEnabed;
            // Subscribing once here means every async completion on this client disposes its own
            // message.
            this.client.SendCompleted += this.OnSendCompleted;
            this.attachedFilesPath = new List<string>();
        }

        /// <summary>
        /// To attach the file as MailAttachment object.
        /// </summary>
        /// <param name="attachment">To specify attachment object</param>
        public void AddAttachment(Attachment attachment)
        {
            // Only one attachment object is held, so each call replaces the previous one. The same
            // instance is added to every send until replaced.
            this.attachment = attachment;
        }

        /// <summary>
        /// To attach the single file while sending mail
        /// </summary>
        /// <param name="filePath">To specify file name including it's path</param>
        public void AddAttachmentFile(string filePath)
        {
            this.attachedFilesPath.Add(filePath);
        }

        /// <summary>
        /// To attache multiple files while sending mail
        /// </summary>
        /// <param name="filesPath">To specify list of file name including it's path</param>
        public void AddAttachmentFiles(List<string> filesPath)
        {
            this.attachedFilesPath.AddRange(filesPath);
        }

        /// <summary>
        /// To send mail in basic format. Here senderId and recipient id should not be empty inorder to send mail successfully. Even if senderId is empty Email id set while login will be used as sender id.
        /// </summary>
        /// <param name="senderId">To specify senderid. If it is empty login id will be used as sender id.</param>
        /// <param name="recipientId">To specify recipientid.</param>
        /// <param name="subject">To specify mail subject.</param>
        /// <param name="body">Contains mail body data.</param>
        /// <param name="isHtml">If true body is treated as html data else plain text format.</param>
        /// <param name="message">To set response message like success or failure.</param>
        public void SendMail(string senderId, string recipientId, string subject, string body, bool isHtml, out string message)
        {
            this.SendMail(senderId, (object)recipientId, subject, body, isHtml, false, out message);
        }

        /// <summary>
        /// To send mail in basic format. Here senderId and recipient id should not be empty inorder to send mail successfully. Even if senderId is empty Email id set while login will be used as sender id.
        /// </summary>
        /// <param name="senderId">To specify senderid. If it is empty login id will be used as sender id.</param>
        /// <param name="recipientId">To specify recipientid.</param>
        /// <param name="subject">To specify mail subject.</param>
        /// <param name="body">Contains mail body data.</param>
        /// <param name="isHtml">If true body is treated as html data else plain text format.</param>
        /// <param name="message">To set response message like success or failure.</param>
        public void SendASyncMail(string senderId, string recipientId, string subject, string body, bool isHtml, out string message)
        {
            this.SendMail(senderId, (object)recipientId, subject, body, isHtml, true, out message);
        }

        /// <summary>
        /// To send mail in basic format. Here senderId and recipient id should not be empty inorder to send mail successfully. Even if senderId is empty Email id set while login will be used as sender id.
        /// </summary>
        /// <param name="senderId">To specify senderid. If it is empty login id will be used as sender id.</param>
        /// <param name="recipients">To specify recipients.</param>
        /// <param name="subject">To specify mail subject.</param>
        /// <param name="body">Contains mail body data.</param>
        /// <param name="isHtml">If true body is treated as html data else plain text format.</param>
        /// <param name="message">To set response message like success or failure.</param>
        public void SendMail(string senderId, List<string> recipients, string subject, string body, bool isHtml, out string message)
        {
            this.SendMail(senderId, (object)recipients, subject, body, isHtml, false, out message);
        }

        /// <summary>
        /// To send mail in basic format. Here senderId and recipient id should not be empty inorder to send mail successfully. Even if senderId is empty Email id set while login will be used as sender id.
        /// </summary>
        /// <param name="senderId">To specify senderid. If it is empty login id will be used as sender id.</param>
        /// <param name="recipients">To specify recipientid.</param>
        /// <param name="subject">To specify mail subject.</param>
        /// <param name="body">Contains mail body data.</param>
        /// <param name="isHtml">If true body is treated as html data else plain text format.</param>
        /// <param name="message">To set response message like success or failure.</param>
        public void SendASyncMail(string senderId, List<string> recipients, string subject, string body, bool isHtml, out string message)
        {
            this.SendMail(senderId, (object)recipients, subject, body, isHtml, true, out message);
        }

        /// <summary>
        /// Release resource associated with client object.
        /// </summary>
        public void ReleaseResources()
        {
            // After this call the client is disposed, and any further send fails with the error
            // returned in message.
            this.client.Dispose();
        }

        /// <summary>
        /// Release message resources once an asynchronous send has completed.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Completion details holding the sent message.</param>
        private void OnSendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // UserState is the MailMessage passed as the token in SendAsync. Any other token is
            // ignored.
            MailMessage sentMail = e.UserState as MailMessage;
            if (sentMail != null)
            {
                // This detaches the shared attachment before disposing, as the synchronous path
                // does, so the message's disposal does not close it.
                sentMail.Attachments.Remove(this.attachment);
                sentMail.Dispose();
            }
        }

        /// <summary>
        /// To send mail ASynchronously. Here senderId and recipient id should not be empty inorder to send mail successfully. Even if senderId is empty Email id set while login will be used as sender id.
        /// </summary>
        /// <param name="senderId">To specify senderid. If it is empty login id will be used as sender id.</param>
        /// <param name="recipient">To specify recipient(s) as comma seperated recipientid values.</param>
        /// <param name="subject">To specify mail subject.</param>
        /// <param name="body">Contains mail body data.</param>
        /// <param name="isHtml">If true body is treated as html data else plain text format.</param>
        /// <param name="isAsync">To specify whether mail should be sent ASynchronously or blocking type.</param>
        /// <param name="message">To set response message like success or failure.</param>
        private void SendMail(string senderId, object recipient, string subject, string body, bool isHtml, bool isAsync, out string message)
        {
            // Only a completed synchronous send sets a success text. An async call leaves this
            // empty unless starting the send threw.
            message = string.Empty;
            MailMessage mail = null;
            try
            {
                string strRecip = (recipient is string) ?
                    recipient.ToString() : string.Join(",", (recipient as List<string>).ToArray());
                // A null or empty senderId falls back to the login address.
                mail = new MailMessage(
                    string.IsNullOrEmpty(senderId) ? this.loginMailId : senderId,
                    strRecip,
                    subject, body);

                if (this.attachment != null)
                {
                    mail.Attachments.Add(this.attachment);
                }

                // Paths added earlier are never cleared, so every later send attaches them again,
                // each as a new Attachment opened from the file.
                foreach (string file in attachedFilesPath)
                {
                    mail.Attachments.Add(new Attachment(file));
                }

                mail.IsBodyHtml = isHtml;
                if (isAsync)
                {
                    // The message is passed as the user token so OnSendCompleted can dispose it.
                    // Clearing the local stops the finally block from disposing a message the
                    // async send is still using. A second SendAsync on the same client before the
                    // first completes throws InvalidOperationException, which ends up in message.
                    this.client.SendAsync(mail, mail);
                    mail = null;
                }
                else
                {
                    this.client.Send(mail);
                    message = ("Mail Details: Sent.").ToString();
                }
            }
            catch (Exception exc)
            {
                // Failures are reported through message instead of being thrown to the caller.
                message = exc.Message.ToString();
            }
            finally
            {
                // mail is null when the constructor threw or when the async send has taken
                // ownership. In both cases there is nothing to release here.
                if ((mail != null) && (mail.Attachments != null))
                {
                    // Disposing a MailMessage also disposes its attachments, so the shared
                    // attachment is detached first. It can then be reused on later sends, and only
                    // the file attachments created for this send are disposed.
                    mail.Attachments.Remove(this.attachment);
                    mail.Attachments.Dispose();
                    mail.Dispose();
                }
            }
        }
    }
}
