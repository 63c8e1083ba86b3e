using UnityEngine;

/// <summary>
/// Persists across scenes, holding the high score and currency loaded from PlayerPrefs.
/// </summary>
public class GameManager : MonoBehaviour {
    //this is a singleton, which is a design pattern that restricts the instantiation of an art or object of a class to one object
    public static GameManager instance = null; //a reference to our currently instantiated Game Manager object
    public int highScore; //passed between mechanics scene and main menu for displaying and comparing round wins or losses
    public int currency; //what we'll use to update player skills with

    //AWAKE functions, separate from Update, start and OnDisable, is where we put what we want to run then the game manager is first initialized
	private void Awake()
    {
        //if the instance of this object is null, use this object instead
        if (instance == null)
        {
            instance = this;
        }

        //if the instance is another object, and not this object, destroy this one
        else if (instance != this)
        {
            // Destroy takes effect at the end of the frame, so this duplicate still reaches the
            // DontDestroyOnLoad call below.
            Destroy(gameObject);
        }

        //we do not destroy this object when load scenes
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start () {
        // GetInt returns 0 for a missing key, so a first launch starts with no high score and no
        // currency.
        highScore = PlayerPrefs.GetInt("highScore");
        currency = PlayerPrefs.GetInt("currency");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
