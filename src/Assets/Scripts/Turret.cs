using UnityEngine;

/// <summary>
/// Fires a projectile every fireDelay seconds and turns only around the vertical axis to face the
/// player.
/// </summary>
public class Turret : MonoBehaviour {
    public float fireDelay; //how long till fire?
    public GameObject projectile; //store our game object for the projectile
    public Transform projSpawn; //where do we spawn our shots?

    private GameObject player;
    private float timeTillFire; //time remaining between fire rate

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<CharacterController>().gameObject;
        timeTillFire = fireDelay;
    }
	
	// Update is called once per frame
	void Update () {
        //decrement the rate at which we have ammo and spawn it towards the player in the boat
        timeTillFire -= Time.deltaTime;

        if (timeTillFire <= 0)
        {
            GameObject tempProj = Instantiate<GameObject>(projectile);
            // Kept unparented so the shot is not moved or destroyed along with the turret's boat.
            tempProj.transform.parent = null;
            tempProj.transform.position = projSpawn.position;

            // Reset rather than carried over, so there is at most one shot per frame.
            timeTillFire = fireDelay;
        }

        //find and set the the x & z direction of the player
        Vector3 lookPos = player.transform.position; //the direction the boat is looking in
        // Matching the turret's own height keeps it level instead of tilting toward the player.
        lookPos.y = transform.position.y; //set the look position y value to the turrent position y value

       //look ahead
        transform.LookAt(lookPos);
    }
}
