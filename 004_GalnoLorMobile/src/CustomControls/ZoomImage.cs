using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    /// <summary>
    /// Holds the large picture of Pictures; a pinch scales what it holds (1x to 4x).
    /// </summary>
    public class ZoomImage : ContentView
    {
        double startScale = 1;

        public ZoomImage()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += (s, e) =>
            {
                if (Content == null) return;
                if (e.Status == GestureStatus.Started) startScale = Content.Scale;
                else if (e.Status == GestureStatus.Running) Content.Scale = System.Math.Min(4, System.Math.Max(1, startScale * e.Scale));
            };
            GestureRecognizers.Add(pinch);
        }
    }
}
