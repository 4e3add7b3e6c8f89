using UnityEngine;

public class Bosshitfx : MonoBehaviour
{
    ParticleEmitter pe;

    // Use this for initialization
    void Start()
    {
        pe = transform.Find("shui").GetComponent<ParticleEmitter>();
    }

    // Update is called once per frame
    void Update()
    {
        // Emission drops by 20 per second; the object removes itself once none is left.
        pe.maxEmission -= 20*Time.deltaTime;
        if (pe.maxEmission <= 0)
        {
            Destroy(gameObject);
        }
    }
}
