/*
 * Floating score popup: setText shows +score, makes the material opaque and picks a random rise
 * speed, then Update lifts the text each frame and, after one second, fades and destroys it.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Gamepoints")]
public class Gamepoints : MonoBehaviour
{
    TextMesh m_TextMesh;
    Shader m_shader;
    float sp;
    float deadtime;

    void Start()
    {
    }

    public void setText(int score)
    {
        m_TextMesh = gameObject.GetComponent<TextMesh>();//取得text物件
        Color m;
        m = gameObject.renderer.sharedMaterial.color;
        m.a = 1f;
        // sharedMaterial is the material asset, so this alpha reset also affects other objects
        // using it.
        gameObject.renderer.sharedMaterial.color = m;
        sp = Random.Range(0.1f, 1f);
        m_TextMesh.text = "+"+score;
        transform.eulerAngles = new Vector3(52.23566f, -180f, 0);
    }

    void Update()
    {
        if (m_TextMesh == null)
            return;
        transform.Translate(new Vector3(0f, sp*Time.deltaTime, 0f));
        deadtime += Time.deltaTime;
        if (deadtime > 1f)
        {
            Color m;
            m = gameObject.renderer.sharedMaterial.color;
            // At 0.3 per second a full fade takes about 3.3 seconds.
            m.a -= 0.3f*Time.deltaTime;
            gameObject.renderer.sharedMaterial.color = m;

            if (m.a < 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
