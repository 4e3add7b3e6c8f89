/*
 * Animates on-screen messages. The first showText overload fills the text and background, slides
 * them in from opposite sides with iTween and stacks them by the shared posy offset. Update then
 * fades both in, holds them, and fades them out. The second overload instead fills four outline
 * copies plus either the plain or combo text mesh.
 */
using UnityEngine;

public class Gamingusetext : MonoBehaviour
{
    TextMesh[] outline;
    TextMesh text;
    GameObject bg;
    TextMesh textcombo;
    [HideInInspector]
    public string s_text;
    private float delay;
    private int st;
    /// <summary>
    /// Shared depth offset for stacking popups; each showText adds 0.2 and updatePosy eases it back
    /// toward 0 at one unit per second.
    /// </summary>
    public static float posy;
    public static float posDelay;
    private float toAlpha;

    public static void updatePosy()
    {
        posy = Mathf.MoveTowards(posy, 0, Time.deltaTime);
    }

	// Use this for initialization
	void Start ()
    {

	}

    public void showText(string s_text, float size)
    {
        text = transform.Find("textparent/text").GetComponent<TextMesh>();
        bg = transform.Find("bgparent/bg").gameObject;

        text.text = s_text;
        text.characterSize = size;
        GameObject t = transform.Find("textparent").gameObject;
        GameObject b = transform.Find("bgparent").gameObject;
        // Background scale follows text size relative to 0.06, so size 0.09 gives a 1.5 scale.
        b.transform.localScale = new Vector3(1, 1, 1)*(size/0.06f);
        Vector3 toV = Vector3.zero;
        Color col = text.renderer.material.color;
        col.a = 0;
        text.renderer.material.color = col;
        col = bg.renderer.material.color;
        col.a = 0;
        bg.renderer.material.color = col;
        // Objects right of x = 0 slide text in from the right and background from the left; the
        // others mirror this. The second tween, delayed one second, sends each back out.
        if (transform.position.x > 0)
        {
            t.transform.localPosition = new Vector3(2, 0, 0);
            iTween.moveTo(t, 0.5f, 0f, toV);
            iTween.moveTo(t, 0.5f, 1f, new Vector3(2, 0, 0));

            b.transform.localPosition = new Vector3(-2, 0, 0);
            iTween.moveTo(b, 0.5f, 0f, toV);
            iTween.moveTo(b, 0.5f, 1f, new Vector3(-2, 0, 0));
        }
        else
        {
            t.transform.localPosition = new Vector3(-2, 0, 0);
            iTween.moveTo(t, 0.5f, 0f, toV);
            iTween.moveTo(t, 0.5f, 1f, new Vector3(-2, 0, 0));

            b.transform.localPosition = new Vector3(2, 0, 0);
            iTween.moveTo(b, 0.5f, 0f, toV);
            iTween.moveTo(b, 0.5f, 1f, new Vector3(2, 0, 0));
        }
        st = 0;
        toAlpha = 1;
        delay = 1f;

        // Offsets this popup by the current posy, so a second popup shown soon after sits 0.2
        // further along z.
        text.transform.Translate(new Vector3(0, 0, posy));
        bg.transform.Translate(new Vector3(0, 0, posy));
        posy += 0.2f;

    }

    void getTextAlpha()
    {
    }

    public void showText(int type,string s_text,float h_outline, Color color_text, Color color_outline, float size)
    {
        this.s_text = s_text;
        outline = new TextMesh[4];
        for (int i = 0; i < outline.Length; i++)
        {
            outline[i] = transform.Find("textparent/outline" + i).GetComponent<TextMesh>();
            outline[i].text = s_text;
            outline[i].color = color_outline;
            outline[i].characterSize = size;
            outline[i].gameObject.SetActive(false);
        }

        // Four copies shifted by h_outline forward, back, left and right form an outline around
        // the text.
        Vector3 v = new Vector3(h_outline, 0, 0);
        Vector3 vz = new Vector3(0, 0, h_outline);
        outline[0].transform.localPosition -= vz;
        outline[1].transform.localPosition += vz;
        outline[2].transform.localPosition -= v;
        outline[3].transform.localPosition += v;

        text = transform.Find("textparent/text").GetComponent<TextMesh>();
        text.gameObject.SetActive(false);
        textcombo = transform.Find("textparent/textcombo").GetComponent<TextMesh>();
        textcombo.gameObject.SetActive(false);
        // Type 0 uses the plain text mesh; any other type uses the combo mesh.
        if (type == 0)
        {
            text.gameObject.SetActive(true);

            text.text = s_text;
            text.color = color_text;
            text.characterSize = size;
        }
        else
        {
            textcombo.gameObject.SetActive(true);

            textcombo.text = s_text;
            textcombo.color = color_text;
            textcombo.characterSize = size;
        }
        if (text.gameObject.activeSelf || textcombo.gameObject.activeSelf)
        {
            for (int j = 0; j < outline.Length; j++)
            {
                outline[j].gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Loading.instance.isShow())
            return;
        // Only the first showText overload sets bg, so this animation runs only for popups shown
        // that way.
        if (text == null || bg == null)
            return;

        // Extra per-frame step added to both the hold countdown and the fade, so a larger
        // wonderful delay shortens the popup.
        float delayT = MainCamera.instance.getWonderfulDelay()*30*Time.deltaTime;
        switch (st)
        {
            case 0:
                // State 0 holds for delay seconds (1 after showText), then switches to fading out;
                // state 1 just keeps fading.
                delay -= Time.deltaTime+delayT;
                if (delay <= 0)
                {
                    st = 1;
                    toAlpha = 0;
                }
                break;
            case 1:
                break;
        }

        Color col = text.renderer.material.color;
        col.a = Mathf.MoveTowards(col.a,toAlpha,4*Time.deltaTime+delayT);
        text.renderer.material.color = col;

        col = bg.renderer.material.color;
        col.a = Mathf.MoveTowards(col.a, toAlpha, 4 * Time.deltaTime+delayT);
        bg.renderer.material.color = col;
    }
}
