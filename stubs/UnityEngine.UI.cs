// Stand-in for the Unity engine's UI text.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
