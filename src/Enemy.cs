using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This state machine runs once per physics step. The enemy stays idle until the player's roomNum
/// matches roomNumber, then chases or shoots depending on its type.
/// </summary>
public class Enemy : MonoBehaviour
{
    private bool playerInRoom;
    public enum states{idle, followPlayer, attack};
    [HideInInspector]
    public enum typeOfEnemy{DDOS, FireGooGoo, Boss};

    //Serialized variables are used to set up prefabs
    public float health;
    [SerializeField] protected GameObject player;
    [SerializeField] protected PlayerControllerScript playerScript;
    [SerializeField] private float speed;
    public int roomNumber;

    public states currentState;
    private states previousState;

    [SerializeField] protected typeOfEnemy enemy;
    bool shoot;
    bool soundCheck;

    //tracks player's colliders
    public bool playerCollided;

    //used to spawn bullets
    [SerializeField] protected GameObject bulletPrefab;
    GameObject bullet;

    void Start()
    {
        //initiates variables
        playerCollided = false;
        shoot = true;
    }

    /// <summary>
    /// The state step runs before playerInRoom is refreshed, so IdleState sees the room check from
    /// the previous physics step.
    /// </summary>
    void FixedUpdate()
    {
        //handles enemy AI
        DecisionMaker(currentState);

        //checks if player is in room
        if(roomNumber == playerScript.roomNum)
        {
            playerInRoom = true;
        }

        else
        {
            playerInRoom = false;
        }
    }

    void DecisionMaker(states state)
    {
        switch (state)
        {
            //character is in idle state where it waits for player to enter room
            case states.idle:
                {
                    IdleState();
                    break;
                }

            case states.followPlayer:
                {
                    //different enemy types have different AI reactions in certain states
                    switch (enemy)
                    {
                        //ddos will follow player
                        case typeOfEnemy.DDOS:
                            {
                                FollowPlayerState();
                                break;
                            }

                            //fireGooGoo will attack if player is within range
                            case typeOfEnemy.FireGooGoo:
                            {
                                // FireGooGoo never chases. One step here moves it to attack, and
                                // Shoot sends it back, so it alternates every step until the
                                // player leaves the room.
                                ChangeBehaviour(roomNumber == playerScript.roomNum ? states.attack : states.idle);
                                break;
                            }
                    }
                    break;
                }

            case states.attack:
                {
                    AttackState();
                    break;
                }

            //idle state used as default
            default:
                {
                    IdleState();
                    break;
                }
        }
    }

    void IdleState()
    {
        //starts decision making process
        if(playerInRoom)
        {
            ChangeBehaviour(states.followPlayer);
        }
    }

    /// <summary>
    /// Seek gives up to one unit per axis and there is no deltaTime here, so each physics step
    /// moves speed units per axis. A diagonal step is about 1.41 × speed.
    /// </summary>
    void FollowPlayerState()
    {
        //follow player by changing position with seek vector
        transform.position += Seek() * speed;

        //different state changes depending on enemy tyoe
        if (CloseToSomething(player.transform, 0) || playerCollided == true)
        {
            // With a threshold of 0, close means both axis gaps are under 1 unit after truncation.
            ChangeBehaviour(states.attack);
        }

        //resest to idle state if player has left room
        if(roomNumber != playerScript.roomNum)
        {
            // This check comes after the attack one, so leaving the room wins within the same
            // step.
            ChangeBehaviour(states.idle);
        }
    }

    void AttackState()
    {
        //keeps decision loop going
        if(!CloseToSomething(player.transform, 0))
        {
            ChangeBehaviour(states.followPlayer);
        }

        //enemy attacks depending on boss type
        switch(enemy)
        {
            case typeOfEnemy.FireGooGoo:
            {
                Shoot();
                break;
            }

            case typeOfEnemy.DDOS:
            {
                // Contact damage only lands while the player is not invincible, and the enemy
                // removes itself after one hit.
                if (playerCollided && playerScript.invincible == false)
                {
                    playerScript.TakeDamage(1);
                    Destroy(this.gameObject);
                }
                // soundCheck keeps the looping sound coroutine from being started again on later
                // attack steps.
                if(soundCheck == false)
                    {
                        StartCoroutine(DDOSSoundTimer());
                        soundCheck = true;
                    }
                break;
            }
        }
    }

    void ChangeBehaviour(states newState)
    {
        //keeps track of states
        previousState = currentState;
        currentState = newState;
    }

    /// <summary>
    /// Each axis becomes -1, 0 or +1 towards the player, with no normalising. For example, the
    /// player up-left gives (-1, 1, 0), about 1.41 long. Equal coordinates give 0 on that axis.
    /// </summary>
    Vector3 Seek()
    {
        //seek vector, which is the direction that the target is needed to move
        Vector3 direction = new Vector3();
        if(player.transform.position.x < transform.position.x)
        {
            direction += Vector3.left;
        }
        else if(player.transform.position.x > transform.position.x)
        {
            direction += Vector3.right;
        }

        if(player.transform.position.y < transform.position.y)
        {
            direction += Vector3.down;
        }
        else if(player.transform.position.y > transform.position.y)
        {
            direction += Vector3.up;
        }

        return direction;
    }

    /// <summary>
    /// The shoot flag allows one bullet per 3 seconds through ShootTimer. The state goes back to
    /// followPlayer whether or not a bullet was fired.
    /// </summary>
    void Shoot()
    {
        //shoots a bullet
        if (shoot)
        {
            // Bullet speed comes straight from Seek: 1 unit per second along an axis, about 1.41
            // on a diagonal.
            GameObject bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
            bullet.transform.position = transform.position;

            //different steering able to be set, seek works best and is the one implemented
            bullet.GetComponent<Bullet>().steering = Seek();

            //timer used to ensure only one bullet instance is on screen at a given time
            StartCoroutine(ShootTimer());
        }

        //if bullet destroyed
        ChangeBehaviour(states.followPlayer);
    }

    /// <summary>
    /// playerCollided stays true between enter and exit, and both FollowPlayerState and the DDOS
    /// attack read it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        //tracks if player's collider is colliding with target
        if(coll.gameObject.tag == "Player")
        {
            playerCollided = true;
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            playerCollided = false;
        }
    }

    bool CloseToSomething(Transform gameObj, float close)
    {
        float distance;
        Vector3 distanceToGO = new Vector3(0, 0);

        //system to calculate distance between enemy and target
        if (gameObj.position.x < transform.position.x)
        {
            distanceToGO.x = transform.position.x - gameObj.position.x;
        }

        else
        {
            distanceToGO.x = gameObj.position.x - transform.position.x;
        }

        if (gameObj.position.y < transform.position.y)
        {
            distanceToGO.y = transform.position.y - gameObj.position.y;
        }

        else
        {
            distanceToGO.y = gameObj.position.y - transform.position.y;
        }

        // The distance is |dx| + |dy| with each axis cut to an int first. For example, dx 0.9 and
        // dy 0.7 give 0, which passes close = 0, while dx 1.2 gives 1, which fails.
        distance = (int)distanceToGO.x + (int)distanceToGO.y;

        //actual checking value, different values used depending on gameObj and enemy type
        if (distance <= close)
        {
            return true;
        }

        else
        {
            return false;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the cooldown stops while timeScale is 0.
    /// </summary>
    IEnumerator ShootTimer()
    {
        //sets a delay when instantiating
        shoot = false;
        yield return new WaitForSeconds(3);
        Destroy(bullet);
        shoot = true;
    }

    /// <summary>
    /// This plays the sound, then restarts itself every 3 seconds while any object named "ddos"
    /// exists. It ends when this enemy is destroyed, because that stops its coroutines.
    /// </summary>
    IEnumerator DDOSSoundTimer()
    {
        FindObjectOfType<AudioManagerScript>().PlayClip("DDOSEnemySound");
        yield return new WaitForSeconds(3);
        if(GameObject.Find("ddos") != null)
        StartCoroutine(DDOSSoundTimer());
    }
}
