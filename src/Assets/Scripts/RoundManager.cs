using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the round cycle: a three-second intro, the timed round, the between-round menu, and game
/// over on player death.
/// </summary>
public class RoundManager : MonoBehaviour {
    public float roundTime; //total timer to keep our rounds
    public int roundNumber; //keep track of the round we're on
    /// <summary>
    /// Not counted down before the first round. RoundStart replaces it with roundTime.
    /// </summary>
    public float currentRoundTime = 10f;

    public int score; //track how many souls we've gained from destruction of boats and/or completing rounds
    public int shipsDestroyed; //track how many ships we've destroyed

    public bool roundRunning; //if this variable is true we allow the round to increment the round timer

    public GameObject roundIntro; //fade in on the screen at the beginning of the round

    public GameObject betweenRoundMenu; //we set this to false at the beginning of the game so that it doesn't get in the way while a round is active
    public GameObject hpBar; //this, plus the round UI manager bar, is both shown when a round is active
    public GameObject gameOver;

    public int aSLevel; //track our upgrade level for attack speed
	public int healthLevel; //track our upgrade level for the health amount buff
    public int aDLevel; //track our upgrade level for the attack damage upgrade
    public int cDRLevel;//track our upgrade level for the cool down reduction for abilities
    public int roundReached; //highest rounds completed in a single run

    private Spawner spawner; //refernece to the spawner
    private CharacterController player; //reference to the player
    private HighScores hScores;

	// Use this for initialization
	void Start () {
        betweenRoundMenu.SetActive(false);

        spawner = FindObjectOfType<Spawner>();
        player = FindObjectOfType<CharacterController>();

        StartCoroutine(RoundIntro());
        // The coroutine only reaches RoundStart after its three-second wait, so clearing the flag
        // here does not cancel the round.
        roundRunning = false;

        player.playerHealth = player.BaseMaxHealth;
	}
	
	// Update is called once per frame
	void Update () {
        //we decrement the current round time
        if (roundRunning == true)
        {
            currentRoundTime -= Time.deltaTime;
        }

        // Not gated on roundRunning. RoundComplete refills the timer, so this fires once per
        // round.
        if (currentRoundTime <= 0)
        {
            RoundComplete();
            roundRunning = false;
        }
	}

    //set round running to true and set the timer to whatever the round duration is
    private void RoundStart()
    {
        roundRunning = true;
        currentRoundTime = roundTime;
        spawner.RoundStart();
    }

    //disable our round UI and set the between round menu to active
    private void RoundComplete()
    {
        //restore our round timer
        currentRoundTime = roundTime;

        //increment to the next round
        roundNumber++;

        //end the round and spawn at the next round's specifications
        spawner.RoundEnd();
        betweenRoundMenu.SetActive(true);
    }

    //upon a player death, set the round running bool to false and set our game over UI to active
    public void PlayerDeath()
    {
        gameOver.SetActive(true);
        roundRunning = false;

        //end the boat spawn at the end of the round
        spawner.RoundEnd();

        // Upgrade effects go back to base values on death, but the upgrade levels held here are
        // kept.
        player.currentMaxHealth = player.BaseMaxHealth;
        player.waveCoolDown = player.waveBaseCD;
        player.rageCoolDown = player.rageBaseCD;
    }

    //coroutine function that runs both round transition until the timer runs out, and RoundIntro playing
    public IEnumerator RoundIntro()
    {
        hpBar.SetActive(false);
        roundIntro.SetActive(true);

        // The intro overlay stays for three seconds of scaled time before the round starts.
        yield return new WaitForSeconds(3);

        roundIntro.SetActive(false);
        hpBar.SetActive(true);
        RoundStart();

        //stop the coroutine once we start the next round
        StopCoroutine(RoundIntro());
    }

    public void NextRound()
    {
        betweenRoundMenu.SetActive(false);
        StartCoroutine(RoundIntro());
    }

    public void IncrementMaxHealth()
    {
        //apply upgrade
        player.currentMaxHealth = 100 + (20 * healthLevel);
        player.playerHealth = player.currentMaxHealth;
    }

    public void IncrementCDR()
    {
        // Each level cuts 10% of the base: a base of 20 at level 3 gives 14. Working from base
        // values keeps repeated calls from compounding.
        player.rageCoolDown = player.rageBaseCD - ((player.rageBaseCD / 100) * (10 * cDRLevel));
        player.waveCoolDown = player.waveBaseCD - ((player.waveBaseCD / 100) * (10 * cDRLevel));
    }
}
