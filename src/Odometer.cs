using UnityEngine;

/// <summary>
/// Shows the player's points on the UILabel of its own object.
/// </summary>
public class Odometer : MonoBehaviour
{
    public void SetValue(int value)
    {
        GetComponent<UILabel>().text = value.ToString();
    }
}
