/*
 * Per-room camera targets: each direction's flag says whether its matching position may be used.
 */
using UnityEngine;

public class CameraPositions : MonoBehaviour
{    
    //Attributes on camera prefab
    public int roomNumber;
    public bool upB;
    public Vector3 up;
    public bool downB;
    public Vector3 down;
    public bool leftB;
    public Vector3 left;
    public bool rightB;
    public Vector3 right;
}
