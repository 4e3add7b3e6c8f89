/*
 * Shows a score label and a title sprite on a popup, delays its TweenScale, and destroys the
 * object once dietime, counted down each frame, drops below zero.
 */
using UnityEngine;

public class Wonderful : MonoBehaviour
{
    UILabel ui_score;
    UISprite ui_title;
    public float dietime;
    TweenScale ts;
    private void Start()
    {
    }

    public void toShow()
    {
    }

    public void setScore(int score, string name, float delay)
    {
        ui_score = transform.Find("score").GetComponent<UILabel>();
        ui_title = transform.Find("title").GetComponent<UISprite>();
        // A score of zero hides the label instead of printing "0"; any other score becomes the
        // label text.
        if (score == 0)
        {
            ui_score.enabled = false;
        }
        else
        {
            ui_score.text = "" + score;
        }
        ui_title.spriteName = name;
        ts = GetComponent<TweenScale>();
        ts.delay = delay; 
    }

    private void Update()
    {
        dietime -= Time.deltaTime;
        if (dietime < 0)
        {
            Destroy(gameObject);
        }
    }
}
