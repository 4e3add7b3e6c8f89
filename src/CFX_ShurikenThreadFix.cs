using UnityEngine;
using System.Collections;

/// <summary>
/// Used to fix bugs with native particle system's multithreading.
/// Forces particle systems to initialize their particles on the next frame rather than doing it over multiple threads.
/// Activate before particle system for best results.
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void Awake()
    {
        // Only systems present at Awake are collected; children added later are left untouched.
        systems = GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in systems)
            ps.enableEmission = false;

        StartCoroutine("WaitFrame");
    }

    System.Collections.IEnumerator WaitFrame()
    {
        // Waits exactly one frame before any system emits.
        yield return null;

        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            // Play(true) also starts each system's children.
            ps.Play(true);
        }
    }
}
