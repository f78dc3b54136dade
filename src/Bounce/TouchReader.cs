namespace Bounce
{
    public static class TouchReader
    {
        /// <summary>
        /// The horizontal steering input of this frame, from -1 to 1.
        /// </summary>
        public static float XInput;
    }
}
