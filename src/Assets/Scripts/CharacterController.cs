using UnityEngine;

/// <summary>
/// The player fires waves from eight spawn points on key presses, has two abilities, and loses
/// health to bullets.
/// </summary>
public class CharacterController : MonoBehaviour {
    public GameObject waveAttack; //prefab for wave attack
    public GameObject specialWave; //prefab of the unique, special wave attack separate from the standard wave
	public float waveCD;
    public Transform[] waveSpawnPoints; //the array of spawn points for waves
    public float playerHealth;
    public float currentMaxHealth;
    public float BaseMaxHealth;
    public int playerPower; //determine our baseline power level we'll use to speed up the attack rate based on upgrades
    public int waveDamage; //amount of damage a wave attack does against a boat
    public float waveCoolDown; //total time for duration of our wave attack cool down
    public float rageCoolDown;
    public float waveBaseCD;
    public float rageBaseCD;
    public float rageWaveCD; //consistent cool down for rage wave attacks
    public float rageDuration;

    public float waveCDRemaining; //remaining amount of cool down time remaining on wave attack
    public float rageCDRemaining; //remaining amount of cool down time remaining for rage attack

    public bool rageActive; //bool flag to see if the player can attack with rage waves

    private float currentWaveCD; //how much of the cool down time remains for wave attacks
    private float baseRageDuration; //the rage duration set on the player, restored at the end of each rage

    private RoundManager roundManager;
    private UIManager uiManager;

	// Use this for initialization
	void Start () {
        // currentWaveCD starts full, so no wave fires until waveCD seconds of a running round have
        // passed.
        currentWaveCD = waveCD;
        baseRageDuration = rageDuration;

        //get our round manager and UI manager
        roundManager = FindObjectOfType<RoundManager>();
        uiManager = FindObjectOfType<UIManager>();

        // currentMaxHealth takes the inspector health value here, while RoundManager.Start sets
        // playerHealth to BaseMaxHealth.
        currentMaxHealth = playerHealth;

        waveCoolDown = waveBaseCD;
        rageCoolDown = rageBaseCD;
	}
	
	// Update is called once per frame
	void Update () {
        // Nothing ticks while no round runs, so cooldowns and rage duration freeze between rounds.
        // The death check below is skipped too.
        if (!roundManager.roundRunning)
        {
            return;
        }
            // Recomputed every frame so a damage upgrade bought between rounds applies as soon as
            // the round starts: level 2 gives 3 damage.
            waveDamage = 1 + roundManager.aDLevel;

            currentWaveCD -= Time.deltaTime;

            // Only one key is handled per frame. Because of the else-if chain, Q wins over W if
            // both go down together.
            if (currentWaveCD <= 0)
            {
            //check the key inputs. For each key that corresponds to an indexed position of our spawn point array,
            //spawn a prefab there with a cool down before being able to do it again
            if (Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.Keypad7))
            {
                // waveSpawnPoints needs at least eight entries, since the keys map to indexes 0 to
                // 7.
                Instantiate(waveAttack, waveSpawnPoints[0].position, waveSpawnPoints[0].rotation);
                // Each attack speed level takes 0.2 seconds off: a waveCD of 1.0 at level 3 gives
                // 0.4 seconds.
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                // Rage replaces the upgraded cooldown with the fixed rageWaveCD.
                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Keypad8))
            {
                Instantiate(waveAttack, waveSpawnPoints[1].position, waveSpawnPoints[1].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel)); //decrease CD time by 0.2 seconds for each attack speed rank

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Keypad9))
            {
                Instantiate(waveAttack, waveSpawnPoints[2].position, waveSpawnPoints[2].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Keypad6))
            {
                Instantiate(waveAttack, waveSpawnPoints[3].position, waveSpawnPoints[3].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.Keypad3))
            {
                Instantiate(waveAttack, waveSpawnPoints[4].position, waveSpawnPoints[4].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.Keypad2))
            {
                Instantiate(waveAttack, waveSpawnPoints[5].position, waveSpawnPoints[5].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Keypad1))
            {
                Instantiate(waveAttack, waveSpawnPoints[6].position, waveSpawnPoints[6].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.Keypad4))
            {
                Instantiate(waveAttack, waveSpawnPoints[7].position, waveSpawnPoints[7].rotation);
                currentWaveCD = (waveCD - (0.2f * roundManager.aSLevel));

                if (rageActive == true)
                {
                    currentWaveCD = rageWaveCD;
                }
            }

            else if (Input.GetKeyDown(KeyCode.Alpha1) && waveCDRemaining <= 0)
            {
                // Both abilities also wait on the basic wave cooldown, because they sit inside the
                // currentWaveCD check.
                WaveOfMadness();
            }

            else if (Input.GetKeyDown(KeyCode.Alpha2) && rageCDRemaining <= 0)
            {
                Rage();
            }
            }

            // When rage runs out, its own cooldown starts and the duration refills for the next
            // use.
            if (rageActive == true)
            {
                rageDuration -= Time.deltaTime;

                if (rageDuration <= 0)
                {
                    rageActive = false;
                    rageCDRemaining = rageCoolDown;
                    rageDuration = baseRageDuration;
                }
            }

            // The >= 0 guard lets each timer drop just below zero and stop there, which the <= 0
            // readiness checks and UIManager rely on.
            if (waveCDRemaining >= 0)
            {
                waveCDRemaining -= Time.deltaTime;
            }

            if (rageCDRemaining >= 0)
            {
                rageCDRemaining -= Time.deltaTime;
            }

        // PlayerDeath clears roundRunning, so the early return at the top stops this from
        // repeating on later frames.
        if (playerHealth <= 0)
        {
            roundManager.PlayerDeath();
            PlayerPrefs.Save();
        }
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            // Each bullet costs one health, and it is destroyed so it cannot hit twice.
            playerHealth--;
            Destroy(col.gameObject);
        }
    }

    //special attack that spawns a special wave attack
    private void WaveOfMadness()
    {
        //we iterate for the amount of spawn points we have
        for (int i = 0; i < waveSpawnPoints.Length; i++)
        {
            // One special wave per spawn point. With no spawn points, nothing spawns and no
            // cooldown starts.
            Instantiate(specialWave, waveSpawnPoints[i].position, waveSpawnPoints[i].rotation);

            waveCDRemaining = waveCoolDown;
        }
    }

    private void Rage()
    {
        // This only sets the flag; Update counts rageDuration down and ends rage.
        rageActive = true;
    }
}
