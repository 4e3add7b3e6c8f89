/*
 * Animates a rescued partner through a state machine held in st. Both setup methods keep the p_
 * child whose type matches and hide the others. setRescuePartnerType rises 3 units and bursts the
 * bubble (0), pauses one second, jumps to the target with effects (100), then rotates upright (4)
 * and idles (5). toRescuePartnerFast starts in state 4, and toWinSing forces it from any state.
 * States 1, 2, 3, 10, 11 and 12 form a flight route to the target, with a 10% chance of a spinning
 * detour before climbing in. Both setup paths record the rescue with RankData.
 */
using UnityEngine;
using System.Collections;

public class RescuePartners : MonoBehaviour {
	/// <summary>
	/// Only children p_0 to p_3 are searched; if none matches the type, r_Partner stays null and
	/// Update returns at once.
	/// </summary>
	private PartnersAni[] partners;
	[HideInInspector]
	public PartnersAni r_Partner;
	private Vector3 lastPos,lastScale;
	[HideInInspector]
	public Vector3 targetPos;
	private GameObject paopao;
	public Transform trans_fx_ppboom;
	/// <summary>
	/// Current stage; each Update branch moves it forward when its end position, scale or timer is
	/// reached.
	/// </summary>
	private int st=0;
	private float delay;
	private GameObject weiqi,han;
    public Texture2D[] skins;
    private SkinnedMeshRenderer smr;
    private GameObject winfx;
	void Start () {
	}	
	public void setRescuePartnerType(PartnersAni.Type type,Vector3 target) {
		paopao=transform.Find("jellypao").gameObject;
		han=transform.Find("han").gameObject;
		targetPos=target;
		partners=new PartnersAni[4];
		lastScale=transform.localScale;
		// lastScale is captured before shrinking, so later scales are relative to the original
		// size.
		transform.localScale=new Vector3(0.3f,0.3f,0.3f);
		lastPos=transform.position;
		for (int i=0;i<partners.Length;i++)
		{
			partners[i]=transform.Find("p_"+i).GetComponent<PartnersAni>();
			if (partners[i].m_type==type)
			{
				r_Partner=partners[i];
			}else{
				partners[i].gameObject.SetActive(false);
			}
		}
        if (r_Partner!=null)
        {
            smr = r_Partner.transform.Find("obj").GetComponent<SkinnedMeshRenderer>();
            weiqi = r_Partner.transform.Find("weiqi").gameObject;
            winfx = r_Partner.transform.Find("winfx").gameObject;
            winfx.SetActive(false);
            weiqi.SetActive(false);
            st = 0;
            r_Partner.toSetAni("uping");
            // Rises 3 units over 2 seconds; state 0 waits for exactly this position.
            iTween.moveTo(gameObject, 2.0f, 0, lastPos + new Vector3(0, 3, 0));
            iTween.scaleTo(gameObject, 2.0f,0,lastScale*0.5f);
            RankData.updateC_StarRate(RankData.CommentonStarType.rescue,1);
            PPBoom pb = paopao.GetComponent<PPBoom>();
            // The bubble burst is timed to the 2 second rise.
            pb.toBoom(2f);
            delay = 1f;
            // Activity counters per partner type; Monkey has no case and updates none.
            switch (type)
            {
                case PartnersAni.Type.Pig:
                    Huodong.updateReceiveHuoDong(9, 1);
                    break;
                case PartnersAni.Type.Cat:
                    Huodong.updateReceiveHuoDong(10, 1);
                    break;
                case PartnersAni.Type.Brid:
                    Huodong.updateReceiveHuoDong(11, 1);
                    break;
                case PartnersAni.Type.Panda:
                    Huodong.updateReceiveHuoDong(12, 1);
                    break;
            }
            han.SetActive(false);
        }
	}
	public void toRescuePartnerFast(PartnersAni.Type type,Vector3 target) {
		paopao=transform.Find("jellypao").gameObject;
		han=transform.Find("han").gameObject;
		targetPos=target;
		partners=new PartnersAni[4];
		lastScale=transform.localScale;
		transform.localScale=new Vector3(0.5f,0.5f,0.5f);
		lastPos=transform.position;
		for (int i=0;i<partners.Length;i++)
		{
			partners[i]=transform.Find("p_"+i).GetComponent<PartnersAni>();
			if (partners[i].m_type==type)
			{
				r_Partner=partners[i];
			}else{
				partners[i].gameObject.SetActive(false);
			}
		}
        if (r_Partner!=null)
        {
            weiqi = r_Partner.transform.Find("weiqi").gameObject;
            weiqi.SetActive(false);
            winfx = r_Partner.transform.Find("winfx").gameObject;
            winfx.SetActive(false);
            smr = r_Partner.transform.Find("obj").GetComponent<SkinnedMeshRenderer>();
            // Skips the rise and bubble pop and goes straight to the upright rotation.
            st = 4;
            setSkin(false);
            r_Partner.toSetAni("win");
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.position = targetPos;
            paopao.SetActive(false);
            RankData.updateC_StarRate(RankData.CommentonStarType.rescue,1);
        }
	}

    private void setSkin(bool isFly)
    {
        if (smr != null)
        {
            han.SetActive(isFly);
            // skins needs at least two textures: index 1 while flying, 0 otherwise.
            smr.materials[0].mainTexture = skins[isFly ? 1 : 0];
        }
    }

    /// <summary>
    /// Can interrupt any stage: restores the ground skin, shows the win effect and glides to the
    /// target in 0.5 seconds.
    /// </summary>
    public void toWinSing()
    {
        setSkin(false);
        r_Partner.toSetAni("win");
        winfx.SetActive(true);
        st = 4;
        iTween.moveTo(gameObject, 0.5f, 0, targetPos);
        iTween.scaleTo(gameObject, 0.5f, 0, new Vector3(0.5f, 0.5f, 0.5f));
    }

	void Update () {
        if (r_Partner == null)
        {
            return;
        }
		switch (st)
		{
		case 0:
			// Unity compares Vector3 approximately, and iTween ends on its exact target, so this
			// fires when the rise completes.
			if (transform.position==lastPos+new Vector3(0,3,0))
			{
				Instantiate(trans_fx_ppboom,paopao.transform.position,Quaternion.identity);
				r_Partner.toSetAni("outpp");
				paopao.SetActive(false);
				// A 0.3 second swell to 0.9 of the original, then after a 0.3 second delay a 0.2
				// second shrink to half, making a pop.
				iTween.scaleTo(gameObject,0.3f,0,lastScale*0.9f);
				iTween.scaleTo(gameObject,0.2f,0.3f,lastScale*0.5f);
				st=100;
				delay=1.0f;
			}
			break;
		case 100:
			delay-=Time.deltaTime;
			if (delay<=0)
			{
                // Effects appear at both the old and new positions, because the move is an instant
                // jump.
                JellysData.instance.addBossTaFX(transform.position);
                JellysData.instance.addBossTaFX(targetPos);
				transform.position=targetPos;
				st=4;
			}
			break;
		case 1:
			if (transform.localScale==lastScale)
			{
				// rd is 0 to 99, so values below 10 give the spinning route 10% of the time.
				int rd=Random.Range(0,100);
				if (rd<10)
				{
					setSkin(true);
                    iTween.moveTo(gameObject, 2.0f, 0, new Vector3(targetPos.x * 0.8f, 5, targetPos.z * 0.8f));
					st=10;
					delay=1.5f;
				}else{
					setSkin(true);
                    iTween.moveTo(gameObject, 5.0f, 0, new Vector3(targetPos.x, 5, targetPos.z));
					st=2;
				}
			}
			break;
		case 2:
			if (transform.position==new Vector3(targetPos.x,5,targetPos.z))
			{
				han.SetActive(false);
                iTween.moveTo(gameObject, 2.0f, 0, targetPos);
                iTween.scaleTo(gameObject, 2.0f, 0, new Vector3(0.5f, 0.5f, 0.5f));
				st=3;
                // Panda, Bird and Cat turn to face 180 degrees while descending; Monkey and Pig
                // keep their heading.
                switch (r_Partner.m_type)
                { 
                    case PartnersAni.Type.Panda:
                    case PartnersAni.Type.Brid:
                    case PartnersAni.Type.Cat:
                        iTween.rotateTo(gameObject, 2.0f, 0, new Vector3(0, 180, 0));
                        break;
                }
			}
			break;
		case 3:
			if (transform.position==targetPos)
			{
                setSkin(false);
				r_Partner.toSetAni("win");
				st=4;
			}
			break;
		case 4:
            if (GameManager.instance.isWinShootJpushOver())
            {
                iTween.rotateTo(gameObject, 1.0f, 0.5f, new Vector3(0, 0, 0));
            }
            else
            {
                iTween.rotateTo(gameObject, 1.0f, 0.5f, new Vector3(0, 0, 0));
            }
			// State 4 lasts one frame: it starts a 1 second turn back to zero rotation after 0.5
			// seconds, then parks in 5.
			st=5;
			break;
		case 5:
			break;
		case 10:
			if (transform.position==new Vector3(targetPos.x*0.8f,5,targetPos.z*0.8f))
			{
				han.SetActive(false);
				weiqi.SetActive(true);
				// The timer only runs while hovering at the peak; at 0.4 per second the scale
				// loses about 0.6 per axis over 1.5 seconds.
				delay-=Time.deltaTime;
				r_Partner.transform.localEulerAngles=new Vector3(30,0,0);
				transform.localScale-=new Vector3(1,1,1)*0.4f*Time.deltaTime;
				if (delay<=0)
				{
					iTween.scaleTo(gameObject,1.5f,0,new Vector3(0.2f,0.2f,0.2f));
					delay=0.7f;
					weiqi.SetActive(false);
					r_Partner.transform.localEulerAngles+=new Vector3(0,90,0);
					st=11;
				}
			}
			break;
		case 11:
			Vector3 center=new Vector3(0,4.8f,3.6f);
			transform.LookAt(center);
			// 1000 degrees per second for 0.7 seconds is about 700 degrees, nearly two turns
			// around the fixed centre.
			transform.RotateAround(center,Vector3.up,1000*Time.deltaTime);
			delay-=Time.deltaTime;
			if (delay<=0)
			{
				transform.eulerAngles=Vector3.zero;
				r_Partner.transform.localEulerAngles=Vector3.zero;
				iTween.moveTo(gameObject,0.5f,0,new Vector3(1.6f,4.8f,-6.6f));
				st=12;
			}
			break;
		case 12:
			if (transform.position==new Vector3(1.6f,4.8f,-6.6f))
			{
				// Stopping tweens keeps the move just finished from overriding the jump below.
				iTween.stop(gameObject);
				// Lands 2 units beside the target on the far side from x 0, faces inward, and
				// climbs in over 5 seconds; state 3 then switches to the win pose.
				if (targetPos.x>0)
				{
					transform.position=new Vector3(targetPos.x+2,targetPos.y,targetPos.z);
					transform.eulerAngles =new Vector3(0, 270,0);
				}else{
					transform.position=new Vector3(targetPos.x-2,targetPos.y,targetPos.z);
					transform.eulerAngles =new Vector3(0, 90,0);
				}
				transform.localScale=new Vector3(0.5f,0.5f,0.5f);
				r_Partner.toSetAni("climb");
                iTween.moveTo(gameObject, 5.0f, 0, targetPos);
				weiqi.SetActive(false);
				st=3;
			}
			break;



		}
	}

	/// <summary>
	/// Builds an iTweenNew argument table for a linear move along paths with no delay; looptype is
	/// passed through unchanged, and the path doubles as the look target only when isLookAtPaths is
	/// true.
	/// </summary>
	void toMoveHash(Vector3[] paths,float time,bool isLookAtPaths  ,bool isorienttopath,string looptype )// 移动  路径  时间  是否  面向旋转
	{
		Hashtable hash = new Hashtable();
		hash.Add("path",paths);
		hash.Add("easeType",iTweenNew.EaseType.linear);
		hash.Add("time",time);
		if(isLookAtPaths == true) hash.Add("looktarget",paths);
		hash.Add("movetopath",false);
		hash.Add("delay",0);
		hash.Add("loopType",looptype);
		hash.Add("orienttopath",isorienttopath);
		iTweenNew.MoveTo(gameObject,hash);
	}
	
	
}
