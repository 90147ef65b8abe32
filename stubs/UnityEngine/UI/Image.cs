// Stand-in for Unity.
namespace UnityEngine.UI;

/// <summary>
/// A picture on the HUD, filled from 0 to 1.
/// </summary>
public class Image : Behaviour
{
    public float fillAmount = 1;
}
