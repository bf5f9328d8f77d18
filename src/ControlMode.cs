public enum ControlMode
{
    Touch,
    JoyStick
}
