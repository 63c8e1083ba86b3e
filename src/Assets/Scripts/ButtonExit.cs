using UnityEngine;

public class ButtonExit : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
    //closes the game
    public void OnClick()
    {
        // Has no effect in the editor; only a built player quits.
        Application.Quit();
    }
}
