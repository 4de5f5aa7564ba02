/*
 * Holds the point where each Card spawns its visual, which Card then parents under this object.
 */
using UnityEngine;

public class CardVisualManager : MonoBehaviourSingleton<CardVisualManager>
{
    [SerializeField] private Transform spawnPosition;

    // Accessors
    public Transform SpawnPosition => spawnPosition;
}
