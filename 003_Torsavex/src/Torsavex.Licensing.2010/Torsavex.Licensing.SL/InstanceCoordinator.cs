using System;
using System.Reflection;
using System.Windows;
using System.Windows.Messaging;
using System.Windows.Threading;

internal static class InstanceCoordinator
{
    private static readonly DateTime lastUpdateTime;
    private static int instanceCount;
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
        sender = new LocalMessageSender(ApplicationName, "N39cDufr31p2fyqqr16/oH73AU4X4U9QFwrrpv5TPEXHRSd0BlAjO4RoG/s9h3beqzhqqP1RJJ+c/x+DIq+JMJ+X2oDhv1xQnMQ2f4h2gIVSe5jLoQpO9A==");
        sender.SendCompleted += new EventHandler<SendCompletedEventArgs>(SenderSendCompleted);
        receiver = new LocalMessageReceiver(ApplicationName, ReceiverNameScope.Global, LocalMessageReceiver.AnyDomain);
        receiver.DisableSenderTrustCheck = true;
        receiver.MessageReceived += new EventHandler<MessageReceivedEventArgs>(ReceiverMessageReceived);
        try
        {
            receiver.Listen();
        }
        catch (ListenFailedException)
        {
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
        InstanceCoordinator.sender.SendAsync(string.Format("Contact:{0}", instanceCount));
    }

    private static void SenderSendCompleted(object sender, SendCompletedEventArgs e)
    {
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
        if (message.StartsWith("Change"))
        {
            HandleContact(e.Response);
            return;
        }
        if (message.StartsWith("3o+bErjP9AOCQ4rr8e/soeM4MO3Mf91GqL7gcd0kFKAW0GRNSDB02KNc4AItrremsg8cP8iAluNfOCPFY5A/X2Ys5QbNqPv2AXH2NxGsHcVy1YIhUz6qpp2x6cZ/v3gF"))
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
        if (message.StartsWith("Change"))
        {
            HandleSender(e);
        }
        else if (message.StartsWith("3o+bErjP9AOCQ4rr8e/soeM4MO3Mf91GqL7gcd0kFKAW0GRNSDB02KNc4AItrremsg8cP8iAluNfOCPFY5A/X2Ys5QbNqPv2AXH2NxGsHcVy1YIhUz6qpp2x6cZ/v3gF"))
        {
            HandleChange(e);
        }
        retryCount = 1;
    }

    private static void HandleChange(MessageReceivedEventArgs e)
    {
        HandleContact(e.Message.Substring(3));
        e.Response = instanceCount.ToString();
    }

    private static void HandleSender(MessageReceivedEventArgs e)
    {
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
            friendlyName = ((object)current).ToString();
        }
        if (friendlyName == null)
        {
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
