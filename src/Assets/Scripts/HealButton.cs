/*
 * Recomputes a heal price from the round number every frame and shows it; pressing spends that
 * much score to refill the player's health to its current maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealButton : MonoBehaviour {
    private CharacterController player;
    private RoundManager rManager;
    private int cost;
    private Text buttonText;

	// Use this for initialization
	void Start () {
        player = FindObjectOfType<CharacterController>();
        rManager = FindObjectOfType<RoundManager>();
        buttonText = GetComponentInChildren<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        // The price scales with the round, e.g. round 3 costs 60.
        cost = 20 * rManager.roundNumber;
        buttonText.text = "Cost: " + cost;
	}

    public void OnPress()
    {
        // No score is spent when health is already at maximum.
        if ((rManager.score >= cost) && (player.playerHealth != player.currentMaxHealth))
        {
            player.playerHealth = player.currentMaxHealth;
            rManager.score -= cost;
        }
    }
}
