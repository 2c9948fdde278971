/*
 * Moves an object sideways at speed units per second, mirrored to face its motion, reversing when
 * it hits an obstacle or, if enabled, the player.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour {
    public float speed;
    private bool goLeft = true;
    public bool collidesWithPlayer;

	void Start () {
	}
	
	void Update () {
        float dir = goLeft? -1f : 1f;
        transform.position = new Vector3(transform.position.x + speed * Time.deltaTime * dir, transform.position.y, transform.position.z);
        // X scale becomes exactly -1 or 1 to mirror it.
        transform.localScale = new Vector3(dir, transform.localScale.y, transform.localScale.z);
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Obstacle" || (coll.gameObject.tag == "Player" && collidesWithPlayer))
        {
            goLeft = !goLeft;
        }
    }
}
