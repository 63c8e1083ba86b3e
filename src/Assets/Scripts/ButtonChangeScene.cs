using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonChangeScene : MonoBehaviour {
    public string levelToLoad; //the scene that the change of scene brings us to

	// Use this for initialization
	void Start () {
		
	}
	
    //loads the scene that we want to use
    public void OnClick()
    {
        // levelToLoad must name a scene that is included in the build settings.
        SceneManager.LoadScene(levelToLoad);
    }
}
