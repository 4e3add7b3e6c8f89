/*
 * Moves the object each frame along a direction fixed at Start, at speed units per second, with
 * optional gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30.0f;
    public bool gravity = false;
    Vector3 dir;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    void Start()
    {

        dir = (new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f))).normalized;
        // With the default axis of forward, only the z component survives; baseDir is then added
        // without renormalizing.
        dir.Scale(axis);
        dir += baseDir;
    }
    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
        {
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
