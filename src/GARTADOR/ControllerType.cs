namespace GARTADOR
{
    /// <summary>
    /// The input device a player reads.
    /// </summary>
    public enum ControllerType
    {
        Keyboard,
        Joystick
    }
}
