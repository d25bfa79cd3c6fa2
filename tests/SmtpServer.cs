using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A real SMTP server for the tests: Debian's python3-aiosmtpd (/usr/bin/python3 -m aiosmtpd) on 127.0.0.1 and a free
    /// port, storing what it receives in a Maildir (use it as a class fixture or with using). <see cref="Mails"/> gives each received mail as text (headers, then the
    /// decoded text of its parts). Dispose stops the process (by its own id) and removes the Maildir.
    /// </summary>
    public sealed class SmtpServer : IDisposable
    {
        public const string Host = "127.0.0.1";
        public int Port { get; private set; }
        public string MailDir { get; private set; }
        readonly Process process;

        public SmtpServer()
        {
            Port = int.Parse(ServiceFixture.FreePort());
            MailDir = Path.Combine(Path.GetTempPath(), "smtp-" + Guid.NewGuid().ToString("N"));
            // python3 -m aiosmtpd -n -l HOST:PORT -c aiosmtpd.handlers.Mailbox DIR, ending by itself when its parent (the test host) is gone
            var info = new ProcessStartInfo("/usr/bin/python3", "-c \"import os, sys, threading, time, runpy; p = os.getppid(); "
                + "threading.Thread(target=lambda: [time.sleep(1) for _ in iter(lambda: os.getppid() == p, False)] and None or os._exit(0), daemon=True).start(); "
                + "sys.argv = ['aiosmtpd', '-n', '-l', '" + Host + ":" + Port + "', '-c', 'aiosmtpd.handlers.Mailbox', '" + MailDir + "']; "
                + "runpy.run_module('aiosmtpd', run_name='__main__', alter_sys=True)\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new TcpClient(Host, Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (process.HasExited)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
            Dispose();
            throw new InvalidOperationException("aiosmtpd did not start on " + Host + ":" + Port);
        }

        /// <summary>The mails received so far, oldest first, each as text (headers and decoded body parts).</summary>
        public IList<string> Mails
        {
            get
            {
                var folder = Path.Combine(MailDir, "new");
                if (!Directory.Exists(folder))
                {
                    return new List<string>();
                }
                return new DirectoryInfo(folder).GetFiles().OrderBy(f => f.Name)
                    .Select(f => Decode(File.ReadAllText(f.FullName))).ToList();
            }
        }

        /// <summary>Waits (up to timeoutSeconds) for a received mail whose text contains the given text; returns it, or null.</summary>
        public string WaitForMail(string contains, int timeoutSeconds = 15)
        {
            var until = DateTime.Now.AddSeconds(timeoutSeconds);
            do
            {
                var mail = Mails.FirstOrDefault(m => m.Contains(contains));
                if (mail != null)
                {
                    return mail;
                }
                Thread.Sleep(200);
            }
            while (DateTime.Now < until);
            return null;
        }

        /// <summary>Removes the mails received so far.</summary>
        public void Clear()
        {
            var folder = Path.Combine(MailDir, "new");
            if (Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder))
                {
                    File.Delete(file);
                }
            }
        }

        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
            if (Directory.Exists(MailDir))
            {
                Directory.Delete(MailDir, true);
            }
        }

        // a MIME message as text: its headers (encoded words decoded) and the text of each part (base64 / quoted-printable decoded)
        static string Decode(string message)
        {
            message = message.Replace("\r\n", "\n");
            int split = message.IndexOf("\n\n", StringComparison.Ordinal);
            string headers = split < 0 ? message : message.Substring(0, split);
            string body = split < 0 ? string.Empty : message.Substring(split + 2);
            headers = Regex.Replace(headers.Replace("\n ", " ").Replace("\n\t", " "), @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", m =>
            {
                var encoding = Encoding.GetEncoding(m.Groups[1].Value);
                return m.Groups[2].Value.ToUpperInvariant() == "B"
                    ? encoding.GetString(Convert.FromBase64String(m.Groups[3].Value))
                    : QuotedPrintable(m.Groups[3].Value.Replace('_', ' '), encoding);
            });
            var boundary = Regex.Match(headers, "boundary=\"?([^\";\n]+)\"?", RegexOptions.IgnoreCase);
            if (boundary.Success)
            {
                var parts = body.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None)
                    .Skip(1).Where(p => !p.StartsWith("--")).Select(p => Decode(p.TrimStart('\n')));
                return headers + "\n\n" + string.Join("\n", parts);
            }
            var charset = Regex.Match(headers, "charset=\"?([^\";\n]+)\"?", RegexOptions.IgnoreCase);
            var bodyEncoding = charset.Success ? Encoding.GetEncoding(charset.Groups[1].Value) : Encoding.UTF8;
            var transfer = Regex.Match(headers, @"Content-Transfer-Encoding:\s*(\S+)", RegexOptions.IgnoreCase).Groups[1].Value.ToLowerInvariant();
            if (transfer == "base64")
            {
                body = bodyEncoding.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", string.Empty)));
            }
            else if (transfer == "quoted-printable")
            {
                body = QuotedPrintable(body.Replace("=\n", string.Empty), bodyEncoding);
            }
            return headers + "\n\n" + body;
        }

        static string QuotedPrintable(string text, Encoding encoding)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '=' && i + 2 < text.Length && Uri.IsHexDigit(text[i + 1]) && Uri.IsHexDigit(text[i + 2]))
                {
                    bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    bytes.AddRange(encoding.GetBytes(text[i].ToString()));
                }
            }
            return encoding.GetString(bytes.ToArray());
        }
    }
}
