/*
 * Plays a one-shot reveal of one of six child icons (icon0 to icon5). toShow hides them all, grows
 * the chosen one in from zero scale, then tweens it to a fixed position while shrinking it. Update
 * waits until that icon reaches its target, asks RankSceneManager to show the matching element,
 * and then destroys this whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewFunctionOpen : MonoBehaviour
{
	private float delay;
	private GameObject[] showIcon;
	private int st;
	private Vector3[] targetPos;
	private int id;

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// id indexes the six-entry arrays, so it must be 0 to 5, and toShow must run before Update
	/// reads showIcon and targetPos.
	/// </summary>
	public void toShow (int id)
	{
		this.id = id;
		showIcon = new GameObject[6];
		targetPos = new Vector3[6];
		targetPos [0] = new Vector3 (-270, -530, 0);
		targetPos [1] = new Vector3 (290, -530, 0);
		targetPos [2] = new Vector3 (290, -530, 0);
		targetPos [3] = new Vector3 (276, 420, 0);
		targetPos [4] = new Vector3 (140, 420, 0);
		targetPos [5] = new Vector3 (0, 420, 0);

		// Expects children named icon0 to icon5, and hides each so only the selected icon appears.
		for (int i = 0; i < showIcon.Length; i++) {
			showIcon [i] = transform.Find ("icon" + i).gameObject;
			showIcon [i].SetActive (false);
		}
	
		showIcon [id].SetActive (true);

		delay = 2;
		st = 0;
		// Starting from zero scale lets the first tween grow the icon to full size before the
		// later tweens move it and shrink it to 0.6.
		showIcon [id].transform.localScale = Vector3.zero;
		iTween.scaleTo (showIcon [id], 2f, 0f, new Vector3 (1, 1, 1));
		iTween.moveTo (showIcon [id], 1f, 2f, targetPos [id]);
		iTween.scaleTo (showIcon [id], 1f, 2f, new Vector3 (0.6f, 0.6f, 0.6f));
	}

	// Update is called once per frame
	void Update ()
	{
		// Exact equality holds once the move tween lands on targetPos. For example, id 3 stops at
		// (276, 420, 0), calls setJueSeShow and then removes this object.
		if (showIcon [id].transform.localPosition == targetPos [id]) {
			if (RankSceneManager.instance != null) {
				switch (id) {
				case 0:
					RankSceneManager.instance.setHuoDongbShow ();
					break;
				case 1:
					RankSceneManager.instance.setNextbShow ();
					break;
				case 2:
					RankSceneManager.instance.setItemUpbShow ();
					break;
				case 3:
					RankSceneManager.instance.setJueSeShow ();
					break;
				case 4:
					RankSceneManager.instance.setXiaoYouXiShow ();
					break;
				case 5:
					RankSceneManager.instance.setPaiHangShow ();
					break;
				}
			}

			Destroy (gameObject);
		}
	}
}
