using System.Windows.Forms;

namespace PelsaVia.Metro.Animation
{
    /// <summary>
    /// The timer that drives an animation. It is a Windows Forms timer, so each tick runs on the
    /// UI thread and only while that thread pumps messages.
    /// </summary>
    public class AnimationTimer : Timer
    {
    }

    /// <summary>
    /// One step of an animation, called once per tick.
    /// </summary>
    public delegate void AnimationAction();

    /// <summary>
    /// Returns true once the animation has reached its end.
    /// </summary>
    public delegate bool AnimationFinishedEvaluator();

    /// <summary>
    /// How the values move between start and end.
    /// </summary>
    public enum TransitionType
    {
        Linear
    }
}
