/*
 * Moves this object from a fixed spot to a target with iTween and spawns an effect at the target
 * under winInterface. About a second later it calls WinInterface.toWinAgain when downst is
 * "winagain".
 */
using UnityEngine;

public class heartflyfx : MonoBehaviour
{
    public Transform trans_boom;

    string downst;
    float time;

    Vector3 target;

    // Use this for initialization
    void Start()
    {
    }

    public void toMove(Vector3 target, string downst)
    {
        this.target = target;
        transform.localScale = new Vector3(102, 92);
        transform.localPosition = new Vector3(-312, 583);
        iTween.moveTo(gameObject, 0.5f, 0, target);
        this.downst = downst;

        // Resets the state machine in Update: 0 waits for arrival, 1 waits out the delay, and 2
        // does nothing.
        st = 0;
    }

    int st;
    // Update is called once per frame
    void Update()
    {
        switch (st)
        {
            case 0:
                // Arrival needs the distance to be exactly zero, so the effect spawns only once
                // iTween has placed the object on the target.
                if (Vector3.Distance(transform.localPosition, target) == 0)
                {
                    Transform u = (Transform)Instantiate(trans_boom);
                    u.parent = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface").transform;
                    u.localPosition = target;
                    u.localScale = new Vector3(1,1,1);
                    st ++;
                }
                break;
            case 1:
                time += Time.deltaTime;
                // After arrival, frame time adds up; past one second the downst check runs and st
                // moves to 2, so it runs just once.
                if (time > 1.0f)
                {
                    if (downst.CompareTo("winagain") == 0)
                    {
                        WinInterface.instance.toWinAgain();
                    }
                    st = 2;
                }
                break;
        }
    }
}
