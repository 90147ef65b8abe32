// Stand-in for Unity: only what this game calls.
namespace UnityEngine.UI;

/// <summary>
/// A label on the HUD.
/// </summary>
public class Text : Behaviour
{
    public string text;
}
