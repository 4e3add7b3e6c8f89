/*
 * Spawns a random firework prefab here whenever a countdown, redrawn each time between min and max
 * seconds, runs out.
 */
using UnityEngine;
public class Fireworks : MonoBehaviour {

    public Transform[] trans_Fireworks;

    public float min;
    public float max;

    private float delay;
    public void Start()
    {
        delay = Random.Range(min, max);
    }
    public void Update()
    {
        delay -= Time.deltaTime;

        if(delay <=0)
        {
          // The integer Random.Range excludes its upper bound, so every index is valid.
          Transform tans =  (Transform)Instantiate(trans_Fireworks[Random.Range(0 , trans_Fireworks.Length)] , transform.position ,Quaternion.identity);
          delay = Random.Range(min, max);
        }
    }
 
}
