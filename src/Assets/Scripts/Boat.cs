using UnityEngine;

/// <summary>
/// Enemy boat that closes in on the player, then circles it at its own range. Waves reduce its
/// health, and its death pays out score.
/// </summary>
public class Boat : MonoBehaviour {
    public float speed;
    public int health;
    public int score;
    public float rotateSpeed;
    public float circleRangeMin; //the min distance a boat will attempt to circle from
    public float circleRangeMax;

    private CharacterController player;
    private RoundManager rManager; //reference to the round manager

    private Rigidbody rb; //rigid body component of the boat
    private float circleRange; //the range the current boat will attempt to circle the player
    private bool orient; //use boolean flag to have boats spawn facing random directions
    private bool facingRightWay = true; //boolean indicator to see if the boat is facing a forward orientation

	// Use this for initialization
	void Start () {
        player = FindObjectOfType<CharacterController>();
        rManager = FindObjectOfType<RoundManager>();
        rb = GetComponent<Rigidbody>();
        // Rolled once per boat so boats circle at different distances, anywhere from
        // circleRangeMin up to circleRangeMax.
        circleRange = Random.Range(circleRangeMin, circleRangeMax);

        // Int Random.Range excludes its upper bound, so this is a fair coin between 0 and 1.
        orient = Random.Range(0, 2) == 1 ? true : false;
        if (orient == false) { //check the orientation of the boat
            facingRightWay = false;
        }
	}

    // Update is called once per frame
    void Update () {
        float dist = Vector3.Distance(transform.position, player.transform.position); //distance to the player, checked against the current circle range

        if (dist <= circleRange)
        {
            if (orient == true)
            { 
                transform.RotateAround(player.transform.position, Vector3.up, rotateSpeed * Time.deltaTime);
            }
            else
            { 
                transform.RotateAround(player.transform.position, Vector3.down, rotateSpeed * Time.deltaTime);
            }

            // Crossing the spin axis with the player-to-boat vector gives the tangent of the
            // circle, so the boat faces its direction of travel.
            transform.rotation = Quaternion.LookRotation(Vector3.Cross(orient ? Vector3.up : Vector3.down, transform.position - player.transform.position)); //face along the path around the player
        }
        else
        {
            float step = speed * Time.deltaTime;
            // MoveTowards never overshoots, so the approach ends at the player's position at most.
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
            transform.LookAt(player.transform);
        }
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "wave")
        {
            health -= player.waveDamage;
        }

        // Checked on every trigger, not only waves, so a boat at zero health is removed on any
        // contact.
        if (health <= 0)
        {
            rManager.shipsDestroyed++;
            rManager.score += score;
            Destroy(gameObject);
        }
    }
}
