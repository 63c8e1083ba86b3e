using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Refreshes the round HUD every frame, and between rounds shows the banked souls instead.
/// </summary>
public class UIManager : MonoBehaviour {
    public Text score; //track player score during a turn
    public Text timer; //track the second count between a round start and end
    public Text destructionTotal; //how many ships we've destroyed
    public Text roundIntro; //display the round we're currently on
    public Text betweenRoundsSouls; //display the number of souls we've reached 

    public Image powerBar; //display how powerful the player is
    public Image healthBar; //display how much health the player has
    public Image rageCD; //the cool down of the player's abilities
    public Image waveCD; //the cool down of the player's basic attack

    public GameObject roundUI; //parent of all round specific UI components that we want to enable and disable at the start and end of game

    private CharacterController player; //reference to our player

    private RoundManager rManager; //call on our round manager for round information

    private int minutes; //track the minutes remaining in a round
    private int seconds; //track the seconds remaining in a round

	// Use this for initialization
	void Start () {
        player = FindObjectOfType<CharacterController>();
        rManager = FindObjectOfType<RoundManager>();
    }
	
	// Update is called once per frame
	void Update () {
        // Updated even between rounds so the intro shows the upcoming round number.
        roundIntro.text = "Round: " + rManager.roundNumber.ToString();

        if (rManager.roundRunning == true)
        {
            roundUI.SetActive(true);

            // 125 seconds shows as 02:05, and partial seconds are dropped.
            int minutes = Mathf.FloorToInt(rManager.currentRoundTime / 60);
            int seconds = Mathf.FloorToInt(rManager.currentRoundTime % 60);

            score.text = "Souls Claimed: " + rManager.score.ToString(); //convert our score to a string and put it to our UI element
            timer.text = "Time Remaining: " + string.Format("{0:00}:{1:00}", minutes, seconds);
            destructionTotal.text = "Ships Destroyed: \n" + rManager.shipsDestroyed.ToString();

            //adjust our health bar with the amount of health the player currently has
            healthBar.fillAmount = player.playerHealth / 100;

            // The fill grows from 0 to 1 as the cooldown runs down: 3 of 10 seconds left shows
            // 0.7.
            waveCD.fillAmount = 1 - (player.waveCDRemaining / player.waveCoolDown);
            rageCD.fillAmount = 1 - (player.rageCDRemaining / player.rageCoolDown);

            // A ready ability always shows a full bar, even once its timer has stopped below zero.
            if (player.waveCDRemaining <= 0)
            {
                waveCD.fillAmount = 1;
            }
            if (player.rageCDRemaining <= 0)
            {
                rageCD.fillAmount = 1;
            }
        }
        else
        {
            roundUI.SetActive(false);

            betweenRoundsSouls.text = "Souls: " + rManager.score.ToString();
        }

        //adjust our health bar with the amount of health the player currently has
        healthBar.fillAmount = player.playerHealth / 100;
    }
}
