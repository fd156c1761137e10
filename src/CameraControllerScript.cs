using UnityEngine;
using UnityEngine.UI;

public class CameraControllerScript : MonoBehaviour
{
    //enum to dealwith camera locations
    public enum direction
    {
        /// <summary>
        /// Unity saves enum fields by their number, so reordering these changes what saved scenes
        /// hold in dir.
        /// </summary>
        up,
        down,
        left,
        right
    }

    //used with enum
    public direction dir;
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void MoveCamera()
    {
        //flags and positions in the order of direction
        CameraPositions positions = GetComponent<CameraPositions>();
        bool[] flags = { positions.upB, positions.downB, positions.leftB, positions.rightB };
        Vector3[] places = { positions.up, positions.down, positions.left, positions.right };
        if (flags[(int)dir])
        {
            transform.position = places[(int)dir];
        }
    }
}
