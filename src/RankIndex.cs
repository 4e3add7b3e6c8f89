/*
 * Shows a rank on the child TextMesh named rankindex, using an M-prefixed master rank when one is
 * set and a smaller character size for master or three-digit ranks.
 */
using UnityEngine;

[AddComponentMenu("MyGame/RankIndex")]
public class RankIndex : MonoBehaviour
{
    TextMesh m_TextMesh;

	// Use this for initialization
	void Start ()
    {
        setText();
	}

    public void setText()
    {
        m_TextMesh = transform.Find("rankindex").GetComponent<TextMesh>();
        // Ranks are stored from zero, so rank 0 displays as 1.
        string s = "" + (RankData.rank + 1);
        m_TextMesh.characterSize = 0.08f;
        if (RankData.masterRank >= 0)
        {
            s = "M" + (RankData.masterRank + 1);
            m_TextMesh.characterSize = 0.06f;
        }
        if (RankData.rank >= 99 || RankData.masterRank >= 9)
        {
            m_TextMesh.characterSize = 0.06f;
        }
        m_TextMesh.text = s;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
