using UnityEngine;

/// <summary>
/// A playable character; the game's own kind (HatChar) adds its prefab, sprites and backgrounds.
/// </summary>
public class Character : ScriptableObject
{
}
