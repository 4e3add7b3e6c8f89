/*
 * A singleton that shows a user's name on a label and loads their picture from a URL with a WWW
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class UserInfo : MonoBehaviour {

	static public UserInfo instance;
	
    [SerializeField] UILabel user_name;
    [SerializeField] UISprite user_image;
	
	private void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator URLImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // Runs only after the download has finished, so the picture stays unchanged until then.
        user_image.mainTexture = www.texture;
    }
    public void setUserName(string name_tmp)
    {

        user_name.text = name_tmp;
    }
    public void setUserImage(string url)
    {
		StartCoroutine(URLImage(url));

    }
}
