using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelsaVia.Metro.Animation
{
    /// <summary>
    /// Fades a control's BackColor or ForeColor to a target. Any other property name leaves the
    /// control unchanged.
    /// </summary>
    public sealed class ColorBlendAnimation : AnimationBase
    {
        private double value;

        /// <summary>
        /// Initializes a new fade effect
        /// </summary>
        /// <param name="control">target control</param>
        /// <param name="property">The color to fade (Back color or fore color)</param>
        /// <param name="targetColor">The target color</param>
        /// <param name="duration">The duration of the effect in milliseconds</param>
        public void Start(Control control, string property, Color targetColor, int duration)
        {
            base.Start(control,
                TransitionType.Linear,
                duration,
                () =>
                {
                    var currentColor = FetchColorFromControl(property, control);
                    // Blends from the current colour by 1 over the remaining ticks, so the steps
                    // stay even. With targetTime 4 the factors are 1/4, 1/3, 1/2 and 1.
                    this.value = 1.0 / (this.targetTime - this.counter);
                    var color = BlendColor(currentColor, targetColor, this.value);

                    // The last step has a factor of 1. Assigning the target directly avoids
                    // leftovers from flooring.
                    if (this.value < 1.0)
                    {
                        switch (property)
                        {
                            case "BackColor":
                                control.BackColor = color;
                                break;
                            case "ForeColor":
                                control.ForeColor = color;
                                break;
                        }
                    }
                    else
                    {
                        switch (property)
                        {
                            case "BackColor":
                                control.BackColor = targetColor;
                                break;
                            case "ForeColor":
                                control.ForeColor = targetColor;
                                break;
                        }
                    }
                },
                () =>
                {
                    // Stops early once the colour already equals the target.
                    return this.counter >= this.targetTime ||
                           FetchColorFromControl(property, control).ToArgb() == targetColor.ToArgb();
                });
        }

        /// <summary>
        /// Returns the color at position value from a to b
        /// </summary>
        /// <param name="a">Start color</param>
        /// <param name="b">Destination color</param>
        /// <param name="value">Position</param>
        /// <returns>The resulting blend color.</returns>
        private Color BlendColor(Color a, Color b, double value)
        {
            // The factor is at most 1, so each channel stays between its start and end. For
            // example, 0 to 255 at 0.25 gives 63.
            int alpha = (int)Math.Floor((b.A - a.A) * value + a.A);
            int r = (int)Math.Floor((b.R - a.R) * value + a.R);
            int g = (int)Math.Floor((b.G - a.G) * value + a.G);
            int bl = (int)Math.Floor((b.B - a.B) * value + a.B);

            return Color.FromArgb(alpha, r, g, bl);
        }

        /// <summary>
        /// Gets the color for the target control.
        /// </summary>
        /// <param name="property">The property (BackColor/ForeColor)</param>
        /// <param name="control">The target control.</param>
        /// <returns>The current color of the property.</returns>
        private Color FetchColorFromControl(string property, Control control)
        {
            // Returned for any property other than BackColor or ForeColor.
            Color color = Color.Transparent;

            switch (property)
            {
                case "BackColor":
                    color = control.BackColor;
                    break;
                case "ForeColor":
                    color = control.ForeColor;
                    break;
            }

            return color;
        }
    }
}
