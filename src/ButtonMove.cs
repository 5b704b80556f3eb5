using UnityEngine;

/// <summary>
/// Turns the level screen's page: both level pages move by movement, which then flips, so the next
/// click moves them back. LevelSelection flips it too when it opens on the second page.
/// </summary>
public class ButtonMove : MonoBehaviour
{
	public static Vector3 movement = new Vector3(-12, 0, 0);

	public Transform levelC1;
	public Transform levelC2;

	void OnMouseDown()
	{
		levelC1.position += movement;
		levelC2.position += movement;
		movement *= -1;
	}
}
