/*
 * Toggles a particle emitter on and off. maxEmission switches between 50 and 0. Each phase lasts a
 * random time between m_delay/2 and m_delay.
 */
using System;
using UnityEngine;

[AddComponentMenu("MyGame/rs4_qi")]
public class rs4_qi : MonoBehaviour
{
    ParticleEmitter pe;

    public float m_delay;
    float delay;

    /// <summary>
    /// 0 means emitting, 1 means paused. State 2 does nothing, so the emitter stays as it is.
    /// </summary>
    int st = 0;

    // Use this for initialization
    void Start()
    {
        pe = GetComponent<ParticleEmitter>();
        delay = UnityEngine.Random.Range(m_delay/2, m_delay);
        pe.maxEmission = 50;
    }

    // Update is called once per frame
    void Update()
    {
        delay -= Time.deltaTime;

        if (st == 0)
        {
            if (delay < 0)
            {
                delay = UnityEngine.Random.Range(m_delay / 2, m_delay);
                pe.maxEmission = 0;
                st = 1;
            }
        }
        else if (st == 1)
        {
            if (delay < 0)
            {
                delay = UnityEngine.Random.Range(m_delay / 2, m_delay);
                pe.maxEmission = 50;
                st = 0;
            }
        }
        else if (st == 2)
        {
        }
    }
}
