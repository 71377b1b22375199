using System.Windows.Media.Animation;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.Animation
{
    /// <summary>
    /// Base of the animations that are read from the application's resources.
    /// </summary>
    public class AnimationBase
    {
        /// <summary>
        /// The application's resource under the key, or null when absent.
        /// </summary>
        protected static object GetStoryboard(string key)
        {
            return WPFHelper.FindResource<object>(key);
        }

        /// <summary>
        /// Sets the value that the storyboard's child timeline with that name ends at (its last
        /// key frame).
        /// </summary>
        protected static void SetDoubleKeyFrame(Storyboard storyboard, string name, double value)
        {
            foreach (Timeline child in storyboard.Children)
            {
                DoubleAnimationUsingKeyFrames animation = child as DoubleAnimationUsingKeyFrames;
                if (animation != null && child.Name == name && animation.KeyFrames.Count > 0)
                {
                    animation.KeyFrames[animation.KeyFrames.Count - 1].Value = value;
                }
            }
        }
    }
}
