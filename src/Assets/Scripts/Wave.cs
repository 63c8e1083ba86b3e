using UnityEngine;

/// <summary>
/// Player attack that moves forward, widens over timeToWidth seconds, and is destroyed after
/// lifetime seconds.
/// </summary>
public class Wave : MonoBehaviour {
    public float speed; //speed of our wave attack model
    public float lifetime; //the lifetime of our wave attack

    public float maxWidth; //max width of the wave attack
    public float timeToWidth;
    private float startLife; //the time that we start our LERP width on the object
    private float startWidth = 0.5f; //the starting width of the wave attack

	// Use this for initialization
	void Start () {
        //decrease the specified amount from the model's local scale
        transform.localScale -= new Vector3(0.5f, 0, 0);
    }
	
	// Update is called once per frame
	void Update () {
        //start life tell if we've reached x amount of time between the start and max scale LERP functions
        startLife += Time.deltaTime;

        // Lerp clamps delta to 1, so the width holds at maxWidth after timeToWidth. With a
        // timeToWidth of 0.5, it is halfway at 0.25 seconds.
        float delta = (startLife / timeToWidth);

        Vector3 scale = transform.localScale;
        // Only x is driven; y and z keep the prefab's scale.
        scale.x = Mathf.Lerp(startWidth, maxWidth, delta); //we LERP to modify the width of our wave attack model

        transform.localScale = scale;

        lifetime -= Time.deltaTime;

        if (lifetime <= 0)
        {
            Destroy(gameObject);
        }

        // Translate moves in local space, so the wave travels along the facing it spawned with.
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
	}
}
