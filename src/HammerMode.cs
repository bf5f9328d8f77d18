public enum HammerMode
{
    UseTargetRotation,
    UseTargetPosition
}
