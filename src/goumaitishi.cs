using UnityEngine;

public class goumaitishi : MonoBehaviour
{
    public GameObject[] tishi;
    float countT=0;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        countT += Time.deltaTime;
        // The notice removes itself after more than 2 seconds.
        if (countT > 2)
        {
            Destroy(this.gameObject);
        }
    }
    public void setID(int id)
    {
        // id is 1-based, so gmts must run from 1 to tishi.Length.
        tishi[id - 1].SetActive(true);
    }
}
