/*
 * Supplies storyboards for notification slide and fade effects, each fetched by key through
 * AnimationBase.GetStoryboard and given the caller's value through SetDoubleKeyFrame before being
 * returned.
 */
using Dorlaren.xSyncUILib.Animation;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.UI.Animation
{
    public class NotificationAnimation :AnimationBase
    {
        public static Storyboard GetSlideAnimation(double x)
        {
            // Returns null when the key does not yield a Storyboard, so callers must check before
            // starting it.
            Storyboard storyboard = GetStoryboard("anime_notification_slide") as Storyboard;
            if (storyboard == null)
            {
                return null;
            }
            SetDoubleKeyFrame(storyboard, "anime_notification_slide_X", x);
            return storyboard;
        }
        public static Storyboard GetFadeAnimation(double opacity)
        {
            Storyboard storyboard = GetStoryboard("anime_notification_fade") as Storyboard;
            if (storyboard == null)
            {
                return null;
            }
            SetDoubleKeyFrame(storyboard, "anime_notification_fade_Animation", opacity);
            return storyboard;
        }
    }
}
