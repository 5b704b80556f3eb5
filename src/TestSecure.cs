/*
 * On the first frame, clears all PlayerPrefs, writes two integers through SecurePlayerPrefs, reads
 * them back into the log, then disables itself.
 */
using UnityEngine;

public class TestSecure : MonoBehaviour {

	public TestSecure () {
	
	}

    private void Update()
    {
        PlayerPrefs.DeleteAll();
        SecurePlayerPrefs.SetInt("Car1", 0);
        SecurePlayerPrefs.SetInt("Car2", 0);
        PlayerPrefs.Save();
        string result = SecurePlayerPrefs.GetInt("Car1").ToString();
        Debug.Log(result);
        result = SecurePlayerPrefs.GetInt("Car2").ToString();
        Debug.Log(result);
        // Disabling the component stops later Update calls, so the whole sequence runs once.
        enabled = false;
        Debug.Log(Application.persistentDataPath);
    }
}
