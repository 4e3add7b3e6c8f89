/*
 * While the shared static flag is set, every instance orbits rotationCenter about world up at
 * speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public float speed = 30.0f;
    public Transform rotationCenter;
    public static bool rotating = true;

    void Update()
    {
        if (rotating)
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
    }
}
