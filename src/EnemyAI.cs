using UnityEngine;

/// <summary>
/// Marks a car that the AI drives; SelectCar adds and removes it. Car itself drives a car whose isAi
/// is set.
/// </summary>
public class EnemyAI : MonoBehaviour
{
}
