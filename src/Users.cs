using UnityEngine;

/// <summary>
/// One row of the friends' scores.
/// </summary>
public class Users : MonoBehaviour
{
	public string username;
	public int score;
	public int position;

	public TextMesh txtPosition;
	public TextMesh txtUsername;
	public TextMesh txtScore;

	void OnEnable()
	{
		txtPosition.text = position.ToString();
		txtUsername.text = username;
		txtScore.text = score.ToString();
	}
}
