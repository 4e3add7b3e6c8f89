/*
 * Builds a scrolling menu background. It works out the player's progress from
 * GameManager.isRanked, loads the level data and picks one of the trans_scene prefabs from the
 * type of the first scene element. It then tiles three copies that drift right and wrap around
 * forever. Calling toLeave switches Update into driving each tile's MatAlpha fade.
 */
using UnityEngine;
using System.Collections;

public class SceneMainMenu : MonoBehaviour {
	public static SceneMainMenu instacne;
	GameObject parnet;
	public Transform[] trans_scene;
	ArrayList list_scene;
	ArrayList alpha_scene;
	int st;
	GameObject clouds;
	void Awake () {
		instacne = this;
	}



	void Start () {
		parnet = GameObject.Find ("SceneMainMenu");

		clouds = GameObject.Find ("Clouds");
		clouds.SetActive (false);

		list_scene = new ArrayList ();
		alpha_scene = new ArrayList ();
		for (int i=0; i<GameManager.isRanked.Length; i++) {
			if (GameManager.isRanked[i]){
				RankData.rank =i+1;
			}
		}
		int beChallenged = 0;
		// The count of ranked levels overwrites the rank set by the loop above. It also indexes
		// m_关卡数 below, so it must stay below that collection's length.
		for (int i=0; i<GameManager.isRanked.Length; i++) {
			if (GameManager.isRanked[i]){
				beChallenged++;
			}
		}
		RankData.rank =beChallenged;
		RankData.instance.ReadXML ();


		int scene = 0;
		Debug.Log ("rankid==="+ beChallenged);
		// Snow and Rainbow leave scene at 0, so they share the Jungle prefab. HauntedHouse and
		// Factory use indices 1 and 2, so trans_scene needs at least three entries.
		Sence.SenceType type = RankData.instance.m_关卡数 [beChallenged].m_场景元素 [0].m_sType;
		switch (type) {
		case Sence.SenceType.Jungle:
			scene = 0;
			break;
		case Sence.SenceType.Snow:
			break;
		case Sence.SenceType.HauntedHouse:
			scene = 1;
			break;
		case Sence.SenceType.Factory:
			scene = 2;
			break;
		case Sence.SenceType.Rainbow:
			break;
		}


		// The three tiles sit 81 units apart. Update's wrap depends on this spacing to keep the
		// strip continuous.
		addScene (trans_scene[scene],new Vector3(81,0,0));
		addScene (trans_scene[scene],Vector3.zero);
		addScene (trans_scene[scene],new Vector3(-81,0,0));
		st = 0;
	}

	/// <summary>
	/// Creates a tile under the menu root and records it for scrolling. It also starts the tile's
	/// MatAlpha at 0.5 for the later fade. A prefab without MatAlpha makes GetComponent return null
	/// and init throw.
	/// </summary>
	void addScene(Transform scene, Vector3 pos){
		Transform obj = (Transform)Instantiate(scene);
		obj.parent = parnet.transform;
		obj.localPosition = pos;
		obj.localScale = new Vector3 (1, 1, 1);
		list_scene.Add (obj);

		MatAlpha leave = obj.GetComponent<MatAlpha>();
		leave.init (0.5f);
		alpha_scene.Add (leave);
	}

	/// <summary>
	/// Hides the clouds and sets st to 1, which makes Update advance the fades.
	/// </summary>
	public void toLeave(){
		clouds.SetActive (false);
		st = 1;
	}
	// Update is called once per frame
	void Update () {
		foreach (Transform t in list_scene) {
			t.localPosition +=  new Vector3(2*Time.deltaTime,0,0);
			Vector3 pos = t.localPosition;
			// Example: tiles start at -81, 0 and 81 and move right together. When the last one
			// reaches 162, the others sit near 0 and 81, so moving it to -81 restores the layout.
			if(pos.x >=  162 ){
				t.localPosition = new Vector3(-81,0,0);
			}
		}

		if (st == 1) {
			// Each frame while leaving, every tile's fade is stepped once.
			foreach(MatAlpha m in alpha_scene){
				m.update ();
				if(m.isLeaved ()){
				}
			}
		} else if (st == 2) {
		}
	}
}
