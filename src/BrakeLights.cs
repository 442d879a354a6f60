using UnityEngine;

/// <summary>
/// A car's brake lights: their material's "_Intensity" sets how brightly they glow.
/// </summary>
public class BrakeLights : MonoBehaviour
{
    public Material brakeLights;
}
