using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(LoadScene());
	}
	
    IEnumerator LoadScene()
    {
        // Waits until the first frame has finished rendering before loading.
        yield return new WaitForEndOfFrame();
        // The scene named "bootstrap" must be in the build settings.
        SceneManager.LoadScene("bootstrap");
    }

	// Update is called once per frame
	void Update () {
	
	}
}
