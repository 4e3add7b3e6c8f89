/*
 * Plays a flip-book on the renderer, advancing the main texture every 0.08 s, either wrapping or
 * holding on the last frame.
 */
using UnityEngine;

public class PPBoom : MonoBehaviour {
    private float delay;
    public Texture2D[] texture;
    private int id;

    public float time;
    public bool isLoop;
	void Start () {
	
	}
	
    public void toBoom(float time)
    {
        this.time = time;
        gameObject.SetActive(true);
        isLoop = true;
    }
    public void toReset()
    {
        delay = 0;
        id = 0;
    }
	// Update is called once per frame
	void Update () 
    {
        // A time of -1 means no limit; otherwise updates stop at zero and freeze the current
        // frame.
        if (time != -1)
        {
            if (time <= 0) return;
            time -= Time.deltaTime;
        }

        delay -= Time.deltaTime;
        // delay starts at zero, so the first Update advances id to 1 before anything is drawn.
        if(delay <=0)
        {
            ++id;
            delay = 0.08f;
        }

        if (isLoop)
        {
            // With 5 textures, id 5 wraps to 0.
            id %= texture.Length;
        }
        else
        {
            if (id > texture.Length - 1)
            {
                id = texture.Length - 1;
            }
        }

        renderer.material.mainTexture = texture[id];
	}
}
