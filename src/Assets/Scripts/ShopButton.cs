using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop button per upgrade. Exactly one of the four flags is expected to be set; if several
/// are, the first in this order wins.
/// </summary>
public class ShopButton : MonoBehaviour {
    //button checkers to determine the upgrade type
    public bool attackSpeedUpgrade;
    public bool healthUpgrade;
    public bool attackDamageUpgrade;
    public bool CDRUpgrade;

    public Text costText;

    private RoundManager rManager; //reference to round manager, allows upgrade checks and score updates
    //the set cost of upgrades
    private int[] price = { 100, 250, 500};

	// Use this for initialization
	void Start () {
        rManager = FindObjectOfType<RoundManager>();
	}
	
	// Update is called once per frame
	void Update () {
        //in the event we have reached max upgrade in our gameplay loop, exit out of the update to ensure we do not exceed the length of our price array
        switch (attackSpeedUpgrade)
        {
            case true:
                // At maximum level the label keeps its last price, because indexing price with the
                // level would go out of range.
                if (rManager.aSLevel == price.Length)
                {
                    return;
                }
                break;
        }
        switch (healthUpgrade)
        {
            case true:
                if (rManager.healthLevel == price.Length)
                {
                    return;
                }
                break;
        }
        switch (attackDamageUpgrade)
        {
            case true:
                if (rManager.aDLevel == price.Length)
                {
                    return;
                }
                break;
        }
        switch(CDRUpgrade)
        {
            case true:

                if (rManager.cDRLevel == price.Length)
                {
                    return;
                }
                break;
        }

        //update our text to reflect costs
        if (attackSpeedUpgrade)
        {
            // Shows the price of the next level: level 0 shows 100 and level 2 shows 500.
            costText.text = "Cost: " + price[rManager.aSLevel];
        }
        else if (healthUpgrade)
        {
            costText.text = "Cost: " + price[rManager.healthLevel];
        }
        else if (attackDamageUpgrade)
        {
            costText.text = "Cost: " + price[rManager.aDLevel];
        }
        else if (CDRUpgrade)
        {
            costText.text = "Cost: " + price[rManager.cDRLevel];
        }
    }

    public void OnClick()
    {
        if (attackSpeedUpgrade)
        {
            //apply only if cost is met
            if (rManager.aSLevel < price.Length && rManager.score >= price[rManager.aSLevel])
            {
                //reduce score by appropriate cost
                rManager.score -= price[rManager.aSLevel];

                rManager.aSLevel++;
            }
        }
        else if (healthUpgrade)
        {
            // The level bound is checked before indexing, so a press at maximum level does
            // nothing.
            if (rManager.healthLevel < price.Length && rManager.score >= price[rManager.healthLevel])
            {
                //apply score reduction
                rManager.score -= price[rManager.healthLevel];

                // The level must rise before IncrementMaxHealth, which reads healthLevel.
                rManager.healthLevel++;

                //tell round manager to apply health buff to player
                rManager.IncrementMaxHealth();
            }
        }
        else if (attackDamageUpgrade)
        {
            if (rManager.aDLevel < price.Length && rManager.score >= price[rManager.aDLevel])
            {
                rManager.score -= price[rManager.aDLevel];

                rManager.aDLevel++;
            }
        }
        else if (CDRUpgrade)
        {
            // cDRLevel is raised before IncrementCDR, which reads it to compute the new cooldowns.
            if (rManager.cDRLevel < price.Length && rManager.score >= price[rManager.cDRLevel])
            {
                //apply score reduction
                rManager.score -= price[rManager.cDRLevel];

                //increment reduce-level of our CD's
                rManager.cDRLevel++;

                //tell round to increment CDR
                rManager.IncrementCDR();
            }
        }
    }
}
