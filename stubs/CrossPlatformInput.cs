// Stand-in for Standard Assets' CrossPlatformInputManager: a button is held while its value is not 0.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    public static Dictionary<string, float> input = new();

    public static bool GetButton(string name) => GetAxis(name) != 0;

    public static float GetAxis(string name) => input.GetValueOrDefault(name);
}
