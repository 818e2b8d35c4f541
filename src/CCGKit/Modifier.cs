using System;

namespace CCGKit
{
    public class Modifier : ICloneable
    {
        #region ICloneable implementation

        public object Clone()
        {
            // Copies value and duration, so a clone keeps the same permanence.
            return new Modifier(this.value, this.duration);
        }

        #endregion
        /// <summary>
        /// A duration of 0 marks a permanent modifier. Leaving out duration makes it permanent, so
        /// a timed modifier needs a nonzero duration.
        /// </summary>
        private const int PERMANENT = 0;

        public int value;

        public int duration;

        /// <summary>
        /// Initializes a new instance of the <see cref="CCGKit.Modifier"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="duration">Duration.</param>
        public Modifier(int value, int duration = PERMANENT)
        {
            this.value = value;
            this.duration = duration;
        }

        /// <summary>
        /// Determines whether this instance is permanent.
        /// </summary>
        /// <returns><c>true</c>if this instance is permanent; otherwise, <c>false</c>.</returns>
        public bool IsPermanent()
        {
            return this.duration == PERMANENT;
        }
    } /* Modifier */

} // namespace CCGKit
