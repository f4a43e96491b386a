/*
 * Counts how many copies of the application are running on the machine, using Silverlight local
 * messaging on a channel named after the application. The first copy to start listening on that
 * name becomes the counter. Each later copy fails to listen, sends "Change" to be counted, and
 * then sends "Contact:n" every five seconds with its own count. Replies flow back through
 * SenderSendCompleted, and each side keeps the larger count, so the counts only ever rise. All
 * state is static and is set up when the type is first used.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Messaging;
using System.Windows.Threading;

internal static class InstanceCoordinator
{
    /// <summary>
    /// Set once, at type initialisation, and never changed afterwards; it is exposed as the startup
    /// time.
    /// </summary>
    private static readonly DateTime lastUpdateTime;
    private static int instanceCount;
    /// <summary>
    /// One counter shared by all outgoing messages; a received message resets it to 1.
    /// </summary>
    private static int retryCount;
    private static LocalMessageSender sender;
    private static LocalMessageReceiver receiver;
    private static string applicationName;
    private static DispatcherTimer timer;

    static InstanceCoordinator()
    {
        lastUpdateTime = DateTime.Now;
        instanceCount = 1;
        retryCount = 1;
        // Reading ApplicationName here works out and caches the name, so the sender and the
        // receiver share one channel name.
        sender = new LocalMessageSender(ApplicationName, LocalMessageSender.Global);
        sender.SendCompleted += new EventHandler<SendCompletedEventArgs>(SenderSendCompleted);
        receiver = new LocalMessageReceiver(ApplicationName, ReceiverNameScope.Global, LocalMessageReceiver.AnyDomain);
        receiver.DisableSenderTrustCheck = true;
        receiver.MessageReceived += new EventHandler<MessageReceivedEventArgs>(ReceiverMessageReceived);
        try
        {
            // Only one receiver can listen on a given global name, so this fails in every copy
            // after the first, and the catch block turns that copy into a client.
            receiver.Listen();
        }
        catch (ListenFailedException)
        {
            // Asks the listener to count this copy; the reply, the listener's new count, is
            // handled in SenderSendCompleted.
            sender.SendAsync("Change");
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(5);
            timer.Tick += new EventHandler(HandleTimerTick);
            timer.Start();
        }
    }

    public static string ApplicationName
    {
        get
        {
            // Computed at most once; any exception while finding the name gives the fixed fallback
            // name instead.
            if (applicationName == null)
            {
                try
                {
                    applicationName = ToGetApplicationName();
                }
                catch (Exception)
                {
                    applicationName = "SilverLightApplication";
                }
            }
            return applicationName;
        }
    }

    public static int InstanceCount
    {
        get
        {
            return instanceCount;
        }
    }

    public static DateTime LastUpdateTime
    {
        get
        {
            return lastUpdateTime;
        }
    }

    private static void HandleTimerTick(object sender, EventArgs e)
    {
        // Sends this copy's current count, for example "Contact:3", so the listener can raise its
        // own count to match.
        InstanceCoordinator.sender.SendAsync(string.Format("Contact:{0}", instanceCount));
    }

    private static void SenderSendCompleted(object sender, SendCompletedEventArgs e)
    {
        // Failed sends are resent as the same message. retryCount starts at 1 and is raised before
        // the check, so it gives up when it reaches 11, after nine resends unless a received
        // message resets it.
        if (e.Error != null)
        {
            retryCount++;
            if (retryCount > 10)
            {
                return;
            }
            InstanceCoordinator.sender.SendAsync(e.Message);
            return;
        }

        string message = e.Message;
        if (message == null)
        {
            return;
        }
        // Both message kinds are handled the same way: the listener's reply is parsed as a count
        // and kept only if it is larger.
        if (message.StartsWith("Change"))
        {
            HandleContact(e.Response);
            return;
        }
        if (message.StartsWith("Contact:"))
        {
            HandleContact(e.Response);
        }
    }

    private static void ReceiverMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        string message = e.Message;
        if (message == null)
        {
            return;
        }
        // "Change" is sent by a newly started copy and "Contact:" by a copy's timer; each handler
        // sets e.Response, which the sender then reads in SenderSendCompleted.
        if (message.StartsWith("Change"))
        {
            HandleSender(e);
        }
        else if (message.StartsWith("Contact:"))
        {
            HandleChange(e);
        }
        retryCount = 1;
    }

    private static void HandleChange(MessageReceivedEventArgs e)
    {
        // Substring(8) removes the eight-character "Contact:" prefix, so "Contact:4" gives "4".
        HandleContact(e.Message.Substring(8));
        e.Response = instanceCount.ToString();
    }

    private static void HandleSender(MessageReceivedEventArgs e)
    {
        // Each "Change" counts one more copy. For example, when a second copy starts, the count
        // goes from 1 to 2 and "2" is sent back.
        instanceCount++;
        e.Response = instanceCount.ToString();
    }

    private static void HandleContact(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        int i;
        // Text that is not a number, and any value not above the current count, is ignored, so the
        // count never goes down.
        if (int.TryParse(value, out i) && (i > instanceCount))
        {
            instanceCount = i;
        }
    }

    private static string ToGetApplicationName()
    {
        string friendlyName = null;
        Application current = Application.Current;
        if (current != null)
        {
            // Unless the application class overrides ToString, this is the full name of its type.
            friendlyName = ((object)current).ToString();
        }
        if (friendlyName == null)
        {
            // Fallbacks apply in order: the executing assembly's simple name, then the AppDomain's
            // friendly name.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            if (executingAssembly != null)
            {
                friendlyName = new AssemblyName(executingAssembly.FullName).Name;
            }
        }
        if (friendlyName == null)
        {
            friendlyName = AppDomain.CurrentDomain.FriendlyName;
        }
        return friendlyName;
    }
}
