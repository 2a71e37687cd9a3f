public static class GameConfiguration
{
    /// <summary>
    /// The joystick in use; the hold joystick is the one there is.
    /// </summary>
    public static string JoystickId => "hold";
}
