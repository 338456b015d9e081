namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Values are explicit, so reordering members does not change what reaches native code.
    /// </summary>
    public enum Gravity
    {
        // These values must match the jni values in the Location
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }
}
