/// <summary>
/// Each value is the name of a scene in the build.
/// </summary>
public enum SceneName
{
    Menu,
    Main
}
