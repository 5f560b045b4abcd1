namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// An attribute used to specify the minimum value allowed for an integer or float field.
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The min value.
        /// </summary>
        public readonly float min;

        /// <summary>
        /// Specify a minimum value for a field.
        /// </summary>
        /// <param name="min">The minimum allowed value (Note: this value is inclusive).</param>
        public MinAttribute(float min)
        {
            this.min = min;
        }
    }
}
