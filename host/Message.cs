/*
 * Sends both toast lengths to the phone's log with the same [toast] prefix, so long and short
 * alerts look alike.
 */
using lorlarix.Helper;
using Platform;

namespace GalnoLor.Host
{
    /// <summary>The toasts: printed before the next screen.</summary>
    public class Message : IMessage
    {
        readonly Phone phone;

        public Message(Phone phone) { this.phone = phone; }

        public void LongAlert(string message) => phone.Log("[toast] " + message);

        public void ShortAlert(string message) => phone.Log("[toast] " + message);
    }
}
