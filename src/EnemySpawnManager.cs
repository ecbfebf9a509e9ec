using UnityEngine;

/// <summary>
/// The level's spawn manager object (tag "SpawnManager"). HudScript holds it and TutorialScript looks
/// it up; neither calls anything on it, and the enemies of a level are placed in the scene, so it
/// has no members of its own.
/// </summary>
public class EnemySpawnManager : MonoBehaviour
{
}
