using UnityEngine;

public class Projectile : MonoBehaviour {
    public float speed; //speed of the projectile

    private CharacterController player;
    private Transform target; //the transform which the projectiles will move towards

	// Use this for initialization
	void Start () {
        // Looked up once at spawn. Update then chases the player's current position every frame,
        // and MoveTowards stops exactly on it.
        player = FindObjectOfType<CharacterController>(); //we'll find the current character controlling the player
    }

    // Update is called once per frame
    void Update () {
        //declare float variable for step
        float step = speed * Time.deltaTime;

        //move the current projectile's position towards the parameters of another object
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, step);
    }
}
