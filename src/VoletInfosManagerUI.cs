using UnityEngine;

/// <summary>
/// The opponents' info panel, as the character creation knows it
/// </summary>
public class VoletInfosManagerUI : MonoBehaviour
{
}
