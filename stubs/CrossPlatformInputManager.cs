// Stand-in for CrossPlatformInputManager of Unity's Standard Assets: the axes come from the engine
// stand-in's Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
    }
}
