using System;
using System.Windows.Forms;

namespace PelsaVia.Metro.Animation
{
    /// <summary>
    /// Base class for animation types
    /// </summary>
    public abstract class AnimationBase
    {
        #region private members

        event EventHandler animationCompleted;
        AnimationTimer animationTimer;
        Control animationControl;
        AnimationAction actionHandler;
        AnimationFinishedEvaluator evaluatorHandler;

        #endregion

        #region protected members

        protected TransitionType transitionType;

        /// <summary>
        /// Counts completed action calls, so the default finish test compares ticks, not
        /// milliseconds.
        /// </summary>
        protected int counter;
        protected int startTime;
        protected int targetTime;

        #endregion

        #region events

        /// <summary>
        /// Gets called when the animation was completed
        /// </summary>
        public event EventHandler AnimationCompleted
        {
            add { this.animationCompleted += value; }
            remove { this.animationCompleted -= value; }
        }

        private void OnAnimationCompleted()
        {
            if (this.animationCompleted != null)
                this.animationCompleted(this, new EventArgs());
        }

        #endregion

        #region public members

        /// <summary>
        /// Returns true if the animation is completed
        /// </summary>
        public bool IsCompleted
        {
            // Also true before Start has ever been called, since there is no timer yet.
            get { return !this.IsRunning; }
        }

        /// <summary>
        /// Returns true if the animation is running
        /// </summary>
        public bool IsRunning
        {
            get { return this.animationTimer != null && this.animationTimer.Enabled; }
        }

        /// <summary>
        /// Cancels the animation
        /// </summary>
        /// <remarks>The Completed handler will be executed when the animation has been canceled</remarks>
        public void Cancel()
        {
            if (this.animationTimer != null)
                this.animationTimer.Dispose();

            // Completed fires even when no animation was ever started.
            this.OnAnimationCompleted();
        }

        #endregion

        #region

        /// <summary>
        /// Used to start the animation
        /// </summary>
        /// <param name="control">The control</param>
        /// <param name="transitionType">The transition type</param>
        /// <param name="duration">The duration of the animation</param>
        /// <param name="actionHandler">The action, which gets called depending on the animation type</param>
        /// <remarks>The frame rate is 30 fps</remarks>
        protected void Start(Control control, TransitionType transitionType, int duration, AnimationAction actionHandler)
        {
            this.Start(control, transitionType, duration, actionHandler, null);
        }

        /// <summary>
        /// Used to start the animation
        /// </summary>
        /// <param name="control">The control</param>
        /// <param name="transitionType">The transition type</param>
        /// <param name="duration">The duration of the animation</param>
        /// <param name="actionHandler">The action, which gets called depending on the animation type</param>
        /// <param name="evaluatorHandler">Used for defining a own finished evaluation</param>
        /// <remarks>The frame rate is 30 fps</remarks>
        protected void Start(Control control, TransitionType transitionType, int duration, AnimationAction actionHandler, AnimationFinishedEvaluator evaluatorHandler)
        {
            this.animationControl = control;
            this.transitionType = transitionType;

            this.actionHandler = actionHandler;
            this.evaluatorHandler = evaluatorHandler;

            this.counter = 0;
            this.startTime = 0;
            this.targetTime = duration;

            // A restart replaces the previous timer rather than reusing it, so handlers from an
            // earlier run are not attached to the new one.
            if (this.animationTimer != null)
                this.animationTimer.Dispose();
            this.animationTimer = new AnimationTimer();
            // 30 ms between ticks. With the default finish test, duration 30 ends after 30
            // actions, roughly 0.9 s.
            this.animationTimer.Interval = 30;
            this.animationTimer.Tick += (sender, e) => this.OnAnimationTick();
            this.animationTimer.Start();
        }

        private void OnAnimationTick()
        {
            bool finished;
            if (this.evaluatorHandler == null)
            {
                finished = this.counter >= this.targetTime;
            }
            else
            {
                // A custom evaluator replaces the counter test entirely, so it alone decides when
                // to stop.
                finished = this.evaluatorHandler();
            }

            // Finishing is checked before acting, so the action runs exactly targetTime times. A
            // duration of 0 or less completes on the first tick with no action.
            if (finished)
            {
                this.animationTimer.Stop();
                this.OnAnimationCompleted();
            }
            else
            {
                if (this.actionHandler != null)
                    this.actionHandler();

                this.counter++;
            }
        }

        /// <summary>
        /// Linear ease: t is elapsed, b is start, d is duration, c is change. For t=5, d=10, b=100,
        /// c=50 the result is 125. The result is truncated to an int, and d &lt;= 0 jumps straight
        /// to the end value.
        /// </summary>
        protected int MakeTransition(float t, float b, float d, float c)
        {
            if (d <= 0)
                return (int)(b + c);

            return (int)(c * (t / d) + b);
        }

        #endregion
    }

}
