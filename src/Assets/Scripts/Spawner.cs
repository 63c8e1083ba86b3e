using UnityEngine;

/// <summary>
/// Spawns boats at a fixed interval while a round runs. The type comes from the round number and a
/// rotating pattern, and all boats are cleared at round end.
/// </summary>
public class Spawner : MonoBehaviour {
    public Vector2 outerSpawnMin; //find the minimum range we'll spawn a ship 
    public Vector2 outerSpawnMax; //find the maximum range we'll spawn a ship
    public GameObject[] boats; //the amount of boats indexed and their prefab id (patrol, speed, heavy)
    /// <summary>
    /// Boats per round: with a roundTime of 60 and a value of 30, one boat spawns every 2 seconds.
    /// Zero would make the interval infinite.
    /// </summary>
    public int spawnRate = 30; //how many boats we spawn over each round
    public float spawnTimer; //timer to have boats spawn in each X frequency of seconds

    private RoundManager rManager; //reference the round manager
    private int spawnPatternTracker; //tracks the spawn pattern, lowering the chance of the standard boat by 20% per step
    private int boatToSpawn; //pick the boat we want to spawn

	// Use this for initialization
	void Start () {
        rManager = FindObjectOfType<RoundManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!rManager.roundRunning)
        {
            return;
        }
        //countdown our the spawn timer
        spawnTimer -= Time.deltaTime;

        //once we hit 0 for our spawn timer, run our spawn timer initializer once again
        if (spawnTimer <= 0)
        {
            Spawn();
            // The timer is reset rather than carried over, so any overshoot past zero is dropped.
            ResetSpawnTimer();
        }
	}

    //the round initilizes when called by the round manager
    public void RoundStart()
    {
        ResetSpawnTimer();
    }


    public void RoundEnd()
    {
        //increment our current spawn pattern
        spawnPatternTracker++;

        //check if we've executed a spawn pattern 6 times
        if (spawnPatternTracker == 6)
        {
            // The tracker starts at 0, so the first round uses 0 and later rounds cycle 1, 2, 3,
            // 4, 5, 1 and so on.
            spawnPatternTracker = 1;
        }

        //call the destruction for each boat at the end of a round, to ensure we don't clutter our destructibles
        Boat[] boats = FindObjectsOfType<Boat>();
        
        //when we end the round, destroy the boats currently in play
        foreach (Boat boat in boats)
        {
            Destroy(boat.gameObject);
        }
    }

    //initializes timer for spawn rate of boat
    public void ResetSpawnTimer()
    {
        spawnTimer = rManager.roundTime / spawnRate;
    }

    private void Spawn()
    {
        // Chance of the round's standard boat: tracker 1 gives 100, 3 gives 60 and 5 gives 20.
        // Tracker 0 gives 120, so every roll passes.
        int patternChance = 100 - (20 * (spawnPatternTracker - 1));

        //the first 15 rounds alter our spawn pattern
        if (rManager.roundNumber < 15) 
        {
            // The roll is 1 to 99 because the max is excluded. This is only reached before round
            // 15; later rounds reuse the last chosen boat.
            int spawn = Random.Range(1, 100); //roll between 1 and 100 and use this value to check boat spawn and patterns

            if (spawn <= patternChance)
            {

                if (rManager.roundNumber <= 5)
                {
                    boatToSpawn = 0;
                }
                else if (rManager.roundNumber <= 10)
                {
                    boatToSpawn = 1;
                }
                else if (rManager.roundNumber <= 15)
                {
                    boatToSpawn = 2;
                }
                else
                {
                    boatToSpawn = 3;
                }

            }
            else
            {
                // Above the pattern chance a tougher boat appears: rounds 1 to 5 give index 1 and
                // rounds 11 to 14 give 3, so boats needs at least four prefabs.
                if (rManager.roundNumber <= 5)
                {
                    boatToSpawn = 1;
                }
                else if (rManager.roundNumber <= 10)
                {
                    boatToSpawn = 2;
                }
                else
                {
                    boatToSpawn = 3;
                }
            }
        }
            //instantiate a the chosen prefab from out array of prefabs
            GameObject spawnedBoat = Instantiate(boats[boatToSpawn], transform.parent);

        //spawn a boat at a uniform random position between spawn min and max vector values, always to the outside

       Vector3 spawnPosition = new Vector3(0, 0, 0);

       //randomly choose an x or z value
       int horiOrVert = Random.Range(0, 2);

        //x value is chosen
       if (horiOrVert == 1)
        {
            // Boats spawn on the edge of a rectangle, where .x holds world x and .y holds world z.
            // One axis is random along the edge and the other is pinned to a side.
            spawnPosition.x = Random.Range(outerSpawnMin.x, outerSpawnMax.x);

            int side = Random.Range(0, 2);

            //choose to spawn above or blow our x values
            if (side == 1)
            {
                spawnPosition.z = outerSpawnMax.y;
            }
            else
            {
                spawnPosition.z = outerSpawnMin.y;
            }
        }
       //z value is chosen
        else
        {
            spawnPosition.z = Random.Range(outerSpawnMin.y, outerSpawnMax.y);

            int side = Random.Range(0, 2);

            //spawn to the left or right of our Z values (preventing the boat-clipping bug)
            if (side == 1)
            {
                spawnPosition.x = outerSpawnMin.x;
            }
            else
            {
                spawnPosition.x = outerSpawnMax.x;
            }
        }

        // Set after instantiation, so these are world coordinates whatever the parent.
        spawnedBoat.transform.position = spawnPosition;
    }
}
