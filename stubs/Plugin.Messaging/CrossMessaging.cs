// Stand-in for Plugin.Messaging: the phone's dialer, SMS and e-mail composer. A request is
// printed, as the phone would hand it to its dialer or composer.
using System;

namespace Plugin.Messaging
{
    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }
        void MakePhoneCall(string number, string name = null);
    }

    public interface ISmsTask
    {
        bool CanSendSms { get; }
        void SendSms(string recipient = null, string message = null);
    }

    public interface IEmailTask
    {
        bool CanSendEmail { get; }
        void SendEmail(string to, string subject = null, string message = null);
    }

    public interface IMessaging
    {
        IPhoneCallTask PhoneDialer { get; }
        ISmsTask SmsMessenger { get; }
        IEmailTask EmailMessenger { get; }
    }

    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new MessagingImplementation();

        class MessagingImplementation : IMessaging, IPhoneCallTask, ISmsTask, IEmailTask
        {
            public IPhoneCallTask PhoneDialer => this;
            public ISmsTask SmsMessenger => this;
            public IEmailTask EmailMessenger => this;

            /// <summary>
            /// These three are always true here, whereas Plugin.Messaging asks the device whether
            /// it can call, text or mail.
            /// </summary>
            public bool CanMakePhoneCall => true;
            public bool CanSendSms => true;
            public bool CanSendEmail => true;

            public void MakePhoneCall(string number, string name = null)
            {
                Console.WriteLine("[phone] call " + number + (name == null ? "" : " (" + name + ")"));
            }

            public void SendSms(string recipient = null, string message = null)
            {
                Console.WriteLine("[phone] SMS to " + recipient + ": " + message);
            }

            public void SendEmail(string to, string subject = null, string message = null)
            {
                Console.WriteLine("[phone] e-mail to " + to + ", subject: " + subject + ", body: " + message);
            }
        }
    }
}
