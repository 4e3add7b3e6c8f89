/*
 * Manages seven Cage children and, after a won level, turns opened cages into WinMonsters before
 * calling WinInterface.toWin. Start activates one random distinct cage per RankData.all_r_keys_num
 * and collects them in cagelist. getOpenCagePos reserves the next closed cage and returns its
 * position. toOpen opens every reserved cage and raises the rescue star rate. saveLastCages
 * records the still-closed cages, and toCloseCages closes them again with a -1 rate change.
 */
using UnityEngine;
using System.Collections;

public class Cages : MonoBehaviour
{
	public static Cages instacne;
	GameObject[] cages;
	public Transform openCages_fx;
	public Transform winMonster;
	public Transform openLockfx;
	ArrayList cagelist;
	ArrayList lastCloseCagesID;
	float delay;
	public Vector3[] targetPos;
	int itemMonsterIndex;
	
	int savedMonsterNum;
	void Awake()
	{
		instacne = this;
	}
	// Use this for initialization
	void Start ()
	{
		cagelist = new ArrayList ();
		cages = new GameObject[7];
		for (int i = 0; i < cages.Length; i++) {
			cages [i] = transform.Find ("Cage" + i).gameObject;
			cages [i].SetActive (false);
		}
		if (!isCanCages ())
			return;
		
		int toSave = RankData.all_r_keys_num;
		for (int i = 0; i < toSave; i++) {
			// The retry loop only ends when it finds an inactive cage, so all_r_keys_num must be
			// at most 7.
			int ran = Random.Range (0, 7);
			while (cages[ran].activeSelf){
				ran = Random.Range (0, 7);
			}
			cages[ran].SetActive (true);
			Cage cage = cages[ran].GetComponent<Cage> ();
			cage.id = ran;
			cagelist.Add (cage);
		}
		delay = 0.5f;
	}
	
	public Vector3 getOpenCagePos ()
	{
		if (!isCanCages ())
			return Vector3.zero;
		foreach (Cage cage in cagelist) {
			if (!cage.isOpen () && !cage.opening) {
				cage.toOpening ();
				return cage.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// When this is false, Start leaves every cage inactive and cagelist empty, and the other gated
	/// methods return at once.
	/// </summary>
	private bool isCanCages ()
	{
		return false;
	}
	
	public void saveLastCages ()
	{
		if (!isCanCages ())
			return;
		lastCloseCagesID = new ArrayList ();
		foreach (Cage cage in cagelist) {
			if (!cage.opening && !cage.isOpen ()) {
				lastCloseCagesID.Add (cage.id);
			}
		}
	}
	
	public void toCloseCages ()
	{
		if (!isCanCages ())
			return;
		foreach (Cage cage in cagelist) {
			foreach (int cageid in lastCloseCagesID) {
				if (cage.id == cageid) {
					cage.toClose ();
					RankData.updateC_StarRate(RankData.CommentonStarType.rescue,-1);
				}
			}
		}
	}

	public void toCheer ()
	{
		if (!isCanCages ())
			return;
		foreach (Cage cage in cagelist) {
			cage.toCheer ();
		}
	}

	public void toOpen ()
	{
		if (!isCanCages ())
			return;
		foreach (Cage cage in cagelist) {
			if (cage.opening && !cage.isOpen ()) {
				cage.toOpen ();
				RankData.updateC_StarRate(RankData.CommentonStarType.rescue,1);
			}
		}
		// isAllCageOpen looks only at opening and is true for an empty list, so the count check
		// requires at least two cages before the mark is set.
		if(isAllCageOpen () && cagelist.Count>=2){
			JellysData.instance.set_techniqueShootMark("欢聚一堂",Vector3.zero,3000);
		}
	}
	
	public void addOpenCageFX (Cage cage)
	{
		Transform fx= (Transform)Instantiate (openCages_fx);
		fx.position = cage.transform.position;
		fx.eulerAngles = cage.transform.eulerAngles;
		
		fx = (Transform)Instantiate (openLockfx);
		fx.parent = cage.transform.Find ("Bone03");
		fx.localPosition = new Vector3 (0, 0, 0);
	}
	
	public bool isAllCageOpen ()
	{
		foreach (Cage item in cagelist) {
			if (!item.opening)
				return false;
		}
		return true;
	}
	
	public bool isOpenedAllCage ()
	{
		// delay starts at 0.5 s and counts down in Update only after the win checks pass, so this
		// turns true half a second into that phase.
		return delay <= 0;
	}
	
	void Update ()
	{
		if (Loading.instance.isShow ())
			return;
		if (!GameManager.instance.isWinShootJpushOver () || WinInterface.instance.isShow ())
			return;
		delay -= Time.deltaTime;
		for (int i=0; i<cagelist.Count; i++) {
			Cage cage = (Cage)cagelist [i];
			if (cage.isOpen ()) {
				Transform winMonsters = (Transform)Instantiate (winMonster);
				WinMonsters winMonstersCompment = winMonsters.GetComponent<WinMonsters> ();
				// targetPos is indexed by the cage's position in cagelist, so it needs at least as
				// many entries as there are cages.
				winMonstersCompment.init (cage.transform.position, targetPos [i], getType (cage.getCageMonsterID ()), i);
				cage.gameObject.SetActive (false);
				cagelist.RemoveAt (i);
				savedMonsterNum++;
			}
		}
		
		if (delay <= 0) {
			WinInterface.instance.toWin ();
		}
	}
	
	private WinMonsters.Type getType (int id)
	{
		switch (id) {
		case 0:
			return WinMonsters.Type.blue;
		case 1:
			return WinMonsters.Type.yellow;
		case 2:
			return WinMonsters.Type.green;
		case 3:
			return WinMonsters.Type.purple;
		case 4:
			return WinMonsters.Type.red;
		default:
			return WinMonsters.Type.blue;
		}
	}
}
