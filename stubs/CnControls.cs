// Stand-in for CN Controls, an on-screen joystick: the stick's axes are the stand-in Input's axes,
// which the host sets.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return UnityEngine.Input.GetAxis(axisName); }
    }
}
