// Stand-in for Unity.
namespace UnityEngine.UI;

/// <summary>
/// A label on the HUD.
/// </summary>
public class Text : Behaviour
{
    public string text;
}
