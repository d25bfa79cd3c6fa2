/*
 * Holds one domain's mail server settings and moves them to and from an XML file. Save builds the
 * XML through ConvertInstanceToXml and writes it under the domain's folder in the config
 * directory. Load reads the same path back and passes the text to ConvertXmlToInstance. The static
 * element names are shared by both directions, so the writer and reader agree on tags. The
 * password goes through PasswordUtils on the way out and again on the way back.
 */
using System;
using System.IO;
using System.Xml.Linq;
using GeneralLib;


namespace GeneralLib
{
    public class MailServerConfiguration
    {
        #region MailServerConfigurationFile Contents

        /// <summary>
        /// Assigns the element names before any member runs. Renaming one leaves files written
        /// earlier without that element, so reading falls back to that field's default.
        /// </summary>
        static MailServerConfiguration()
        {
            attrHost = @"host";
            attrPort = @"port";
            attrTimeout = @"timeout";
            attrSender = @"fromaddress";
            attrUser = @"authuser";
            attrPwd = @"authpwd";
            attrSsl = @"enablessl";
        }

        public static readonly string attrHost;
        public static readonly string attrPort;
        public static readonly string attrTimeout;
        public static readonly string attrSender;
        public static readonly string attrUser;
        public static readonly string attrPwd;
        public static readonly string attrSsl;

        public string HostName;
        public int Port;
        public int TimeOut;
        public string SenderId;
        public string LoginMailId;
        public string LoginPassword;
        public bool EnableSSL;
       

        #endregion

        #region File Operation

        /// <summary>
        /// Returns true only if building and writing both succeed. On any exception it returns
        /// false and the message holds the exception text. The domain folder must already exist,
        /// because neither Path.Combine nor XElement.Save creates directories.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean Save(string domainName, out string message)
        {
            bool bRet;
            string filePath;

            bRet = false;
            message = string.Empty;

            try
            {
                // Parsing the string back gives an XElement that can write itself to the path.
                XElement xEle = XElement.Parse(ConvertInstanceToXml());

                filePath = Path.Combine(Path.Combine(GeneralVariables.GetConfigDirectory, domainName), GeneralVariables.MailServerConfigurationFileName);

                xEle.Save(filePath);

                message = "Mail Server Configuration Saved Successfully";

                bRet = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return bRet;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ConvertInstanceToXml()
        {
            // The root element holds one child per field. XElement writes the bool as "true" or
            // "false", which is the form bool.Parse accepts when reading back.
            XElement xEle = new XElement(@"configuration");


            xEle.Add(new XElement(attrHost, HostName));
            xEle.Add(new XElement(attrPort, Port));
            xEle.Add(new XElement(attrTimeout, TimeOut));
            xEle.Add(new XElement(attrSender, SenderId));
            xEle.Add(new XElement(attrUser, LoginMailId));
            xEle.Add(new XElement(attrPwd, PasswordUtil.PasswordUtils.GetEncryptPasswordString(LoginPassword)));
            xEle.Add(new XElement(attrSsl, EnableSSL));

            return xEle.ToString();
        }

        /// <summary>
        /// Missing elements fall back to defaults: empty strings, port 0, timeout 100 and SSL off.
        /// Parsing stops at the first exception. For example, port text "abc" keeps HostName,
        /// leaves Port at 0 and every later field at its constructor value, and the partly filled
        /// instance is still returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MailServerConfiguration ConvertXmlToInstance(string xmlStr)
        {
            MailServerConfiguration fs = new MailServerConfiguration();

            try
            {
                XElement xEle = XElement.Parse(xmlStr);

                fs.HostName = xEle.Element(attrHost) != null ? xEle.Element(attrHost).Value : string.Empty;
                fs.Port = int.Parse(xEle.Element(attrPort) != null ? xEle.Element(attrPort).Value : "0");
                fs.TimeOut = int.Parse(xEle.Element(attrTimeout) != null ? xEle.Element(attrTimeout).Value : "100");
                fs.SenderId = xEle.Element(attrSender) != null ? xEle.Element(attrSender).Value : string.Empty;
                fs.LoginMailId = xEle.Element(attrUser) != null ? xEle.Element(attrUser).Value : string.Empty;
                // An absent password element sends an empty string to the decrypt call.
                fs.LoginPassword = PasswordUtil.PasswordUtils.GetDecryptedPasswordString((xEle.Element(attrPwd) != null ? xEle.Element(attrPwd).Value : string.Empty));
                fs.EnableSSL = bool.Parse(xEle.Element(attrSsl) != null ? xEle.Element(attrSsl).Value : "false");
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }

            return fs;
        }

        /// <summary>
        /// Returns null only when the file does not exist. When the file exists but cannot be
        /// loaded, the message goes to the console and a default instance is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MailServerConfiguration Load(string domainName)
        {
            MailServerConfiguration config;
            string fileName;

            config = null;
            fileName = Path.Combine(Path.Combine(GeneralVariables.GetConfigDirectory, domainName), GeneralVariables.MailServerConfigurationFileName);

            if (File.Exists(fileName))
            {
                config = new MailServerConfiguration();

                try
                {
                    XElement xEle = XElement.Load(fileName);

                    config = ConvertXmlToInstance(xEle.ToString());
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); }
            }

            return config;
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Only HostName and TimeOut get explicit values here, so the other strings start as null
        /// and Port as 0 until the caller sets them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailServerConfiguration()
        {
            HostName = string.Empty;

            TimeOut = 100;
        }

        #endregion
    }
}
