// Stand-in for Rg.Plugins.Popup's ScaleAnimation and MoveAnimationOptions: the animation values
// the popup pages' XAML sets. The phone stand-in draws no animation, so they are only kept.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions { Center, Bottom }

    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public Easing EasingIn { get; set; }
    }
}
