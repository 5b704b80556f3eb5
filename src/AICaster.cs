using UnityEngine;

/// <summary>
/// Marks an AI car's power-up caster; SelectCar removes it from the player's car.
/// </summary>
public class AICaster : MonoBehaviour
{
}
