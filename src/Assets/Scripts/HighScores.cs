/*
 * Holds inspector references to five ranked score labels, a name input field and a name panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScores : MonoBehaviour {
    public Text topScore;
    public Text secondScore;
    public Text thirdScore;
    public Text fourthScore;
    public Text fifthScore;
    public InputField textField;
    public GameObject namePanel;

    RoundManager rManager;
}
