using UnityEngine;

public class PlayFramesInLoopSprite : MonoBehaviour {
	public Sprite[] frames;
	public float timePerFrame = .05f;
	float timer;
	
	SpriteRenderer sr;
	int i;
	// Use this for initialization
	void Start () {
		sr = transform.GetComponent<SpriteRenderer> ();
		// Throws if frames is empty.
		sr.sprite = frames [i];
	}

	// Update is called once per frame
	void Update () {
		// Reset discards overshoot, so frames last slightly longer than timePerFrame.
		if (timer > timePerFrame) {
			timer = 0;
			++i;
			if(i>=frames.Length){
				i=0;
			}
			sr.sprite = frames [i];
		} else {
			timer+=Time.deltaTime;
		}


	}
}
