/*
 * A popup singleton that starts hidden and opens through toShow with a new UniversalFormEffect. It
 * hides itself once the effect's leave animation, started by the close button, finishes.
 */
using UnityEngine;

public class huodongLockInfo : MonoBehaviour
{
    public static huodongLockInfo instance;
    void Awake()
    {
        instance = this;
    }
    UniversalFormEffect ufe;

    GameObject closeb;

    void Start()
    {
        closeb = transform.Find("closeb").gameObject;
        UIEventListener.Get(closeb).onClick = click_closeb;
        gameObject.SetActive(false);
    }

    public void toShow()
    {
        ufe  = new UniversalFormEffect(gameObject);
        gameObject.SetActive(true);
    }

    public bool isShow()
    {
        return gameObject.activeSelf;
    }

    void click_closeb(GameObject g)
    {
        // ufe is created in toShow, so closing works only after the popup has been shown.
        ufe.toLeave();
    }

    void Update()
    {
        if (ufe != null)
        {
            ufe.update();

            if (ufe.isLeaveOver())
            {
                gameObject.SetActive(false);
            }
        }
    }
}
