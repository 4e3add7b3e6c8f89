/*
 * Shows a gun model with three one-time upgrades bought with gold. Each button calls levelupGun
 * with its slot. A purchase deducts GameManager.upGunGold, saves the gold and the slot's flag to
 * PlayerPrefs and refreshes the model; too little gold opens GameShop instead. Update keeps the
 * gold label current, hides the gun while GameShop shows, and turns the gun while the mouse is
 * held over it.
 */
using UnityEngine;
[AddComponentMenu("MyGame/GameInterface/Warehouse")]
public class Warehouse : MonoBehaviour {
	private GameObject gun;
	private GameObject backb;
	private GameObject upb1, upb2,upb3;
	private UILabel goldlabel;
	private UILabel[] upgoldlabel;
	public Transform trans_lvupfx;
	public LayerMask layer;
	// Use this for initialization
	void Start () {
		gun=transform.Find("Gun").gameObject;
		backb=transform.Find("backb").gameObject;//离开仓库
		UIEventListener.Get (backb).onClick = click_backb;
		upb1=transform.Find("upb1").gameObject;//强化炮管
		UIEventListener.Get (upb1).onClick = click_upb1;
		upb2=transform.Find("upb2").gameObject;
		UIEventListener.Get (upb2).onClick = click_upb2;
		upb3=transform.Find("upb3").gameObject;
		UIEventListener.Get (upb3).onClick = click_upb3;
		updateGun ();
		goldlabel=transform.Find("gold").GetComponent<UILabel>();
		upgoldlabel=new UILabel[3];
		for (int i=0;i<upgoldlabel.Length;i++)
		{
			upgoldlabel[i]=transform.Find("upgold"+(i+1)).GetComponent<UILabel>();
			// Bought slots show the fixed text in grey, and the others show their price.
			if(GameManager.isUpGun[i]==true)
			{
				upgoldlabel[i].text="已强化";
				upgoldlabel[i].color=new Color(0.3f,0.3f,0.3f);
			}else{
				upgoldlabel[i].text=""+GameManager.upGunGold[i];
			}
		}
	}
	void click_upb1(GameObject g)
	{
		levelupGun(0);
	}
	void click_upb2(GameObject g)
	{
		levelupGun(1);
	}
	void click_upb3(GameObject g)
	{
		levelupGun(2);
	}
	void click_backb(GameObject g)
	{
		Application.LoadLevelAsync ("mainmenu");
	}
	void click_goldaddb(GameObject g)
	{
	}
	/// <summary>
	/// Ignored while GameShop shows or when the slot is already bought. index must be 0 to 2, the
	/// size of upgoldlabel.
	/// </summary>
	public void levelupGun(int index)
	{
		if(GameShop.instance.isShow())
		{
			return;
		}
		if(GameManager.isUpGun[index]==true)
		{
			return;
		}
		if(GameManager.gold>=GameManager.upGunGold[index])
		{
			GameManager.gold-=GameManager.upGunGold[index];
			PlayerPrefs.SetInt("gold",GameManager.gold);
			upgoldlabel[index].text="已强化";
			upgoldlabel[index].color=new Color(0.3f,0.3f,0.3f);
			GameManager.isUpGun[index]=true;
			// The flag is saved as the bool's text, for example key isUpGun1 with value True.
			PlayerPrefs.SetString("isUpGun"+index,GameManager.isUpGun[index]+"");
			Instantiate(trans_lvupfx,gun.transform.position,Quaternion.identity);
			updateGun();
		}
		else
		{
			GameShop.instance.toShow();
		}
	}
	/// <summary>
	/// Hides all three barrel parts, then shows one part per bought slot, so it can be called after
	/// any purchase.
	/// </summary>
	void updateGun()
	{
		GameObject g_01=gun.transform.Find("objCylinder01/炮-1").gameObject;
		GameObject g_02=gun.transform.Find("objCylinder01/炮-2").gameObject;
		GameObject g_03=gun.transform.Find("objCylinder01/炮-3").gameObject;
		g_01.SetActive(false);
		g_02.SetActive(false);
		g_03.SetActive(false);
		if(GameManager.isUpGun[0]==true)
		{
			g_01.SetActive(true);
		}
		if(GameManager.isUpGun[1]==true)
		{
			g_03.SetActive(true);
		}
		if(GameManager.isUpGun[2]==true)
		{
			g_02.SetActive(true);
		}
	}
	// Update is called once per frame
	void Update () {
		goldlabel.text=""+GameManager.gold;
		if(GameShop.instance.isShow())
		{
			gun.SetActive(false);
		}
		else
		{
			gun.SetActive(true);
		}
		if(Input.GetMouseButton(0))
		{
			Vector3 mousePos=Input.mousePosition;
			Camera mainCamera=GameObject.Find("UI Root (2D)/Camera").GetComponent<Camera>();
			Ray ray=mainCamera.ScreenPointToRay(mousePos);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,100f,layer))
			{
				// The gun turns about Y by the horizontal mouse delta scaled by 1000 and the frame
				// time: Mouse X 0.1 at 0.016 s rotates it by -1.6 degrees. The ray uses the UI
				// camera and hits only colliders in layer.
				float rotateSpeed=0;
				rotateSpeed += Input.GetAxis("Mouse X") * 1000f * Time.deltaTime;
				gun.transform.Rotate(new Vector3(0, -rotateSpeed, 0));
			}
		}
	}
}
