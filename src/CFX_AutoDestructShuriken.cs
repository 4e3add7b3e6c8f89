/*
 * Once enabled, checks every half second whether the particle system, children included, still has
 * live particles; when none remain it deactivates or destroys the game object and stops checking.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Please, also select "AutoDestructWhenNoChildren" script of children.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    protected void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    protected System.Collections.IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true)) {
                // Deactivating keeps the object for reuse; enabling it again restarts the check
                // from OnEnable.
                if(OnlyDeactivate)
                    this.gameObject.SetActive(false);
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
}
