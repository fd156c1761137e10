using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{

    //GameObject that is tracking bullet
    public bool playerCollided;
    PlayerControllerScript playerScript;

    //bullet steering vector
    public Vector3 steering;

    /// <summary>
    /// The physics parts are added at run time. Gravity 0 keeps movement to the steering vector
    /// alone, and OnCollisionEnter2D needs the collider.
    /// </summary>
    void Start()
    {

        //assinging values
        playerCollided = false;

        //used for dealing with player taking damage
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControllerScript>();

        //makes bullet a rigidbody and gives it 0 gravity
        this.gameObject.AddComponent<Rigidbody2D>();
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;

        //adds a box collider so bullet can colide with player
        this.gameObject.AddComponent<BoxCollider2D>();

        //spawns an instance of bullet which deletes itself after being alive x amount of time
        StartCoroutine(BulletTimer());
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so steering is measured in units per
    /// second.
    /// </summary>
    void FixedUpdate()
    {
        //moves bullet with steering vector
        transform.position += steering * Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        //if the player collides with the bullet it takes damage and destroys the bullet
        if (coll.gameObject.tag == "Player")
        {
            playerScript.TakeDamage(1);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// A bullet lives at most 3 seconds, or until it hits the player.
    /// </summary>
    IEnumerator BulletTimer()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }

}
