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
        /// Sets the value of the key frames of the storyboard's child timeline with that name.
        /// </summary>
        protected static void SetDoubleKeyFrame(Storyboard storyboard, string name, double value)
        {
            foreach (Timeline child in storyboard.Children)
            {
                DoubleAnimationUsingKeyFrames animation = child as DoubleAnimationUsingKeyFrames;
                if (animation != null && child.Name == name)
                {
                    foreach (DoubleKeyFrame keyFrame in animation.KeyFrames)
                    {
                        keyFrame.Value = value;
                    }
                }
            }
        }
    }
}
