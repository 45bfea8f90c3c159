// Stand-in for System.Net.Mail.SmtpClient with the members this program uses (Host, Port, EnableSsl,
// UseDefaultCredentials, Credentials, DeliveryMethod, Send(MailMessage)). Mono's own client throws on
// UseDefaultCredentials = true, which most mail code here sets when the mail server asks no login; this one
// takes it as "no login" and hands each Send on to Mono's client. The parameterless constructor takes host
// and port from Web.config's system.net/mailSettings as the framework's does. Compiled into the site so
// the name wins over the framework's.
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace System.Net.Mail
{
    public class SmtpClient : IDisposable
    {
        static readonly Type Mono = typeof(MailMessage).Assembly.GetType("System.Net.Mail.SmtpClient");

        public SmtpClient()
        {
            using (var defaults = (IDisposable)Activator.CreateInstance(Mono))
            {
                Host = (string)Mono.GetProperty("Host").GetValue(defaults);
                Port = (int)Mono.GetProperty("Port").GetValue(defaults);
            }
        }

        public SmtpClient(string host, int port)
        {
            Host = host;
            Port = port;
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public bool EnableSsl { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public ICredentialsByHost Credentials { get; set; }
        public SmtpDeliveryMethod DeliveryMethod { get; set; }

        public void Send(MailMessage message)
        {
            using (var client = (IDisposable)Activator.CreateInstance(Mono, Host, Port))
            {
                Mono.GetProperty("EnableSsl").SetValue(client, EnableSsl);
                Mono.GetProperty("DeliveryMethod").SetValue(client, DeliveryMethod);
                if (!UseDefaultCredentials && Credentials != null)
                    Mono.GetProperty("Credentials").SetValue(client, Credentials);
                try
                {
                    Mono.GetMethod("Send", new[] { typeof(MailMessage) }).Invoke(client, new object[] { message });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        public void Dispose() { }
    }
}
