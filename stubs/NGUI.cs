// Stand-in for the NGUI widgets, which are not on this machine: only the members that the garage
// scripts and the example use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISlider : MonoBehaviour
{
    public float value;
}
