// Stand-in for System.Windows.Messaging (Silverlight local messaging): a receiver listens under a name on this
// machine and senders in any process deliver string messages to it and get its response. The transport is a Unix
// domain socket per receiver name in the temporary folder; a receiver name held by a running process cannot be taken.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace System.Windows.Messaging
{
    public enum ReceiverNameScope
    {
        Global = 1
    }

    public class ListenFailedException : InvalidOperationException
    {
        public ListenFailedException(string message) : base(message) { }
    }

    public class SendFailedException : InvalidOperationException
    {
        public SendFailedException(string message, Exception innerException) : base(message, innerException) { }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        internal MessageReceivedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
        public string Response { get; set; }
    }

    public sealed class SendCompletedEventArgs : EventArgs
    {
        internal SendCompletedEventArgs(Exception error, string message, string response)
        {
            Error = error;
            Message = message;
            Response = response;
        }

        public Exception Error { get; private set; }
        public string Message { get; private set; }
        public string Response { get; private set; }
    }

    internal static class LocalMessaging
    {
        // The application's own domain: the host of the address it was loaded from.
        public static string OwnDomain
        {
            get { return Application.Current.Host.Source.Host; }
        }

        // Receivers of the global scope are found by name alone.
        public static string EndpointPath(string receiverName)
        {
            string folder = Path.Combine(Path.GetTempPath(), "silverlight-messaging-" + Environment.UserName);
            Directory.CreateDirectory(folder);
            byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(receiverName));
            return Path.Combine(folder, Convert.ToHexString(hash) + ".sock");
        }
    }

    public sealed class LocalMessageReceiver
    {
        public static readonly IEnumerable<string> AnyDomain = new[] { "*" };

        private readonly string receiverName;
        private readonly string[] allowedSenderDomains;
        private Socket listener;

        public LocalMessageReceiver(string receiverName, ReceiverNameScope nameScope, IEnumerable<string> allowedSenderDomains)
        {
            if (receiverName == null)
                throw new ArgumentNullException("receiverName");
            this.receiverName = receiverName;
            this.allowedSenderDomains = (allowedSenderDomains ?? AnyDomain).ToArray();
        }

        public bool DisableSenderTrustCheck { get; set; }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public void Listen()
        {
            string path = LocalMessaging.EndpointPath(receiverName);
            var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            try
            {
                socket.Bind(new UnixDomainSocketEndPoint(path));
            }
            catch (SocketException)
            {
                if (IsAlive(path))
                {
                    socket.Dispose();
                    throw new ListenFailedException("The receiver name '" + receiverName + "' is already in use.");
                }
                File.Delete(path);
                socket.Bind(new UnixDomainSocketEndPoint(path));
            }
            socket.Listen(16);
            listener = socket;
            new Thread(AcceptLoop) { IsBackground = true, Name = "LocalMessageReceiver " + receiverName }.Start();
        }

        private static bool IsAlive(string path)
        {
            try
            {
                using (var probe = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified))
                    probe.Connect(new UnixDomainSocketEndPoint(path));
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void AcceptLoop()
        {
            Socket socket = listener;
            while (true)
            {
                Socket client;
                try
                {
                    client = socket.Accept();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                using (var stream = new NetworkStream(client))
                using (var reader = new BinaryReader(stream))
                using (var writer = new BinaryWriter(stream))
                {
                    try
                    {
                        string senderDomain = reader.ReadString();
                        string receiverDomain = reader.ReadString();
                        string message = reader.ReadString();
                        bool accepted = (receiverDomain == LocalMessageSender.Global || receiverDomain == LocalMessaging.OwnDomain)
                            && (allowedSenderDomains.Contains("*") || allowedSenderDomains.Contains(senderDomain, StringComparer.OrdinalIgnoreCase));
                        var args = new MessageReceivedEventArgs(message);
                        if (accepted)
                            MessageReceived?.Invoke(this, args);
                        writer.Write(accepted);
                        writer.Write(args.Response ?? string.Empty);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }

    public sealed class LocalMessageSender
    {
        public const string Global = "*";

        private readonly string receiverName;
        private readonly string receiverDomain;

        public LocalMessageSender(string receiverName, string receiverDomain)
        {
            if (receiverName == null)
                throw new ArgumentNullException("receiverName");
            this.receiverName = receiverName;
            this.receiverDomain = receiverDomain ?? Global;
        }

        public event EventHandler<SendCompletedEventArgs> SendCompleted;

        public void SendAsync(string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            Task.Run(() => Send(message));
        }

        private void Send(string message)
        {
            string response = null;
            Exception error = null;
            try
            {
                string path = LocalMessaging.EndpointPath(receiverName);
                using (var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified))
                {
                    socket.Connect(new UnixDomainSocketEndPoint(path));
                    using (var stream = new NetworkStream(socket))
                    using (var reader = new BinaryReader(stream))
                    using (var writer = new BinaryWriter(stream))
                    {
                        writer.Write(LocalMessaging.OwnDomain);
                        writer.Write(receiverDomain);
                        writer.Write(message);
                        writer.Flush();
                        if (!reader.ReadBoolean())
                            throw new SendFailedException("The receiver refused the message.", null);
                        response = reader.ReadString();
                    }
                }
            }
            catch (Exception e)
            {
                error = e as SendFailedException ?? new SendFailedException("The message could not be delivered to '" + receiverName + "'.", e);
            }
            SendCompleted?.Invoke(this, new SendCompletedEventArgs(error, message, response));
        }
    }
}
