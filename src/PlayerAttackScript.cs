using UnityEngine;

public class PlayerAttackScript : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This only fires if one of the two colliders is a trigger, and it removes anything tagged
    /// Enemy.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        //if the player attack collides with an enemy it destroys the enemy
        if(coll.gameObject.tag == "Enemy")
        {
            Destroy(coll.gameObject);
        }
    }
}
