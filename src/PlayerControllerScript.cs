using UnityEngine;

public class PlayerControllerScript : MonoBehaviour
{
    //GameManager draws up to three hearts from this
    public float health = 3;

    //Enemy compares this with its roomNumber
    public int roomNum;

    //enemies land no contact damage while this is true
    public bool invincible;

    public void TakeDamage(int damage)
    {
        health -= damage;
    }
}
