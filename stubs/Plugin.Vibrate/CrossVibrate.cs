// Stand-in for Plugin.Vibrate: this machine has no vibration motor, so a vibration is only
// printed.
using System;

namespace Plugin.Vibrate
{
    public interface IVibrate
    {
        void Vibration(TimeSpan? vibrateSpan = null);
    }

    public static class CrossVibrate
    {
        public static IVibrate Current { get; } = new VibrateImplementation();

        class VibrateImplementation : IVibrate
        {
            public void Vibration(TimeSpan? vibrateSpan = null)
            {
                Console.WriteLine("[phone] vibrate " + (vibrateSpan ?? TimeSpan.FromMilliseconds(500)).TotalMilliseconds + " ms");
            }
        }
    }
}
