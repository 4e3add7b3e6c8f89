/*
 * Singleton gold counter: setGoldNum writes the number, setShow toggles the object, and toScale
 * starts a vertical squash pulse that Update plays each frame.
 */
using UnityEngine;

[AddComponentMenu("MyGame/shootgoldnum")]
public class shootgoldnum : MonoBehaviour
{
    public static shootgoldnum instance;
    TextMesh m_TextMesh;
    int scaleSt;
    float scale=1;

    void Awake()
    {
        instance = this;
        m_TextMesh = gameObject.GetComponent<TextMesh>();//取得text物件
    }

    void Update()
    {
        scaleTo();
    }

    public void setShow(bool isb)
    {
        gameObject.SetActive(isb);
    }

    public void toScale()
    {
        scale = 1;
        scaleSt = 1;
    }   

    public void setGoldNum(int num)
    {
        m_TextMesh.text = "" + num;
    }

    void scaleTo()
    {
        switch (scaleSt)
        {
            // Squash from 1 to 0.6 at 2 per second, about 0.2 seconds, then recover to 1 at 3.5
            // per second, about 0.11 seconds.
            case 1:
                scale = Mathf.MoveTowards(scale, 0.6f, 2 * Time.deltaTime);
                if (scale == 0.6f)
                {
                    scaleSt = 2;
                }
                break;
            case 2:
                scale = Mathf.MoveTowards(scale, 1, 3.5f * Time.deltaTime);
                break;
        }
        // Only y changes; x and z stay 1.
        transform.localScale = new Vector3(1, scale, 1);
    }
}
