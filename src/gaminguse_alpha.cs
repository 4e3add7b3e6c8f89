/*
 * Fades an object's material alpha: the constructor sets the starting alpha, and each update call
 * counts the delay down, then moves alpha toward toAlpha by sp per second.
 */
using UnityEngine;

public class Gaminguse_alpha : MonoBehaviour
{
    private float delay;
    private float sp;
    private float toAlpha;
    GameObject g;

    public Gaminguse_alpha(GameObject g,float alpha,float toAlpha, float delay,float sp)
    {
        this.g = g;
        Color m;
        m = this.g.renderer.material.color;
        m.a = alpha;
        this.g.renderer.material.color = m;

        this.sp = sp;
        this.delay = delay;
        this.toAlpha = toAlpha;
    }

    public void update()
    {
        delay -= Time.deltaTime;
        if (delay < 0)
        {
            Color m;
            m = g.renderer.material.color;
            // MoveTowards never overshoots, so alpha settles exactly at toAlpha.
            m.a = Mathf.MoveTowards(m.a, toAlpha, sp*Time.deltaTime);
            g.renderer.material.color = m;
        }
    }
}
