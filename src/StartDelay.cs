using UnityEngine;

/// <summary>
/// Turns on the child "fx" after delay seconds. The count runs once, because activeSelf stops it
/// after that.
/// </summary>
public class StartDelay : MonoBehaviour {
    public float delay;
    GameObject gfx;
    // Use this for initialization
    void Start () {
        gfx = transform.Find("fx").gameObject;
        gfx.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if (gfx != null) {
            if (gfx.activeSelf) {
                return;
            }
            // The time counted includes frames where the timer already went past zero, so a delay
            // of 0 or less shows the effect on the first Update.
            delay -= Time.deltaTime;
            if (delay <= 0) {
                gfx.SetActive(true);
            }
        }

    }
}
