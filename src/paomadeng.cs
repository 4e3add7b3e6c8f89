/*
 * Scrolls a gift-pack announcement label leftward; once it passes local x -1500 it gets new text
 * and restarts from x 1500.
 */
using UnityEngine;

public class paomadeng : MonoBehaviour
{

	public int id;//1冲值 2优惠 3新手 4复活
	private UILabel lab;
	// Use this for initialization
	void Start ()
	{
		lab=GetComponent<UILabel>();
		reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		transform.Translate(new Vector3(-0.5f*Time.deltaTime,0,0));
		if(transform.localPosition.x<-1500)
		{
			reset();
		}
	}
	
	
	private void reset()
	{
		switch(id){
			case 1:
				// The integer Random.Range excludes 9999, so the shown number runs from 1000 to
				// 9998; an id outside 1-4 keeps the old text.
				lab.text="后四位为"+Random.Range(1000,9999)+"的玩家领取了超值大礼包，获得好多道具！"; break;
			case 2:
				lab.text="后四位为"+Random.Range(1000,9999)+"的玩家领取了优惠礼包，捡了大便宜！"; break;
			case 3:
				lab.text="后四位为"+Random.Range(1000,9999)+"的玩家领取了新手礼包，获得免费金币！"; break;
			case 4:
				lab.text="后四位为"+Random.Range(1000,9999)+"的玩家领取了复活礼包，成功过关！"; break;
		}
		 
		transform.localPosition=new Vector3(1500,-480,0);
	}
}
