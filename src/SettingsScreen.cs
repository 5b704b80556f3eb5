/*
 * Reset-data button. Pressing plays its sound, swaps to the pressed image and opens
 * questionContainer with the deletion question in both text meshes; releasing restores the normal
 * image.
 */
using UnityEngine;

public class SettingsScreen : MonoBehaviour
{
	public Constants cont;

	public GameObject btnResetPressed;

	public GameObject questionContainer;

	public TextMesh txtQuestion;

	public TextMesh txtQuestionChild;

	private void OnEnable()
	{
		gameObject.renderer.enabled = true;
		btnResetPressed.renderer.enabled = false;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseDown()
	{
		audio.Play();
		gameObject.renderer.enabled = false;
		btnResetPressed.renderer.enabled = true;
		// Only the confirmation is shown here; this press deletes nothing itself.
		questionContainer.SetActive(true);
		txtQuestion.text = "All your game data will be deleted\npermamently. Proceed?";
		txtQuestionChild.text = "All your game data will be deleted\npermamently. Proceed?";
	}

	private void OnMouseUp()
	{
		gameObject.renderer.enabled = true;
		btnResetPressed.renderer.enabled = false;
	}
}
