/// <summary>
/// The joystick axis choices are both axes, horizontal only, or vertical only.
/// </summary>
public enum JoystickMode { AllAxis, Horizontal, Vertical }
