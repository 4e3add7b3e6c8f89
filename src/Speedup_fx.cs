/*
 * Speed-up banner effect. Start saves and hides the background's scale, shrinks each text copy
 * more than the last and moves its sprite one depth back. On Update's first frame, st 0 queues
 * iTween animations that pop the banner in and clear it at 2 s. After that frame st is -1 and
 * Update does nothing.
 */
using UnityEngine;

public class Speedup_fx : MonoBehaviour {
	GameObject bg;
	GameObject[] text;
	int st;
	float delay;
	
	UIPanel panel;
	Vector3 lastBgScale;
	// Use this for initialization
	void Start () {
		bg = transform.Find("bg").gameObject;
		lastBgScale=bg.transform.localScale;
		bg.transform.localScale=Vector3.zero;
		
		text = new GameObject[8];
		for(int i=0;i<text.Length;i++){
			text[i] = transform.Find("text"+i).gameObject;
			// Example: text0 keeps full scale and text7 is scaled to 1 - 7 × 0.1 = 0.3.
			text[i].transform.localScale *= 1-i*0.1f;
			UISprite sp = text[i].GetComponent<UISprite>();
			sp.depth--;
		}
		
		panel = GetComponent<UIPanel> ();
		
		delay = 1.5f;
		
		st = 0;
	}
	
	// Update is called once per frame
	void Update () {
		switch(st){
		case 0:
			iTween.scaleTo(bg,0.3f,0,lastBgScale);
			for(int i=0;i<text.Length;i++){
				// Each copy starts 0.03 s after the previous one; all shrink and slide away at 2
				// s.
				iTween.scaleTo(text[i],0.3f,0+i*0.03f,new Vector3(223,64,0));
				iTween.scaleTo(text[i],0.3f,2,new Vector3(223,0,0));
				iTween.moveTo(text[i],0.3f,2,new Vector3(750,0,0));
			}
			
			iTween.scaleTo(bg,0.3f,2,Vector3.zero);
			st=-1;
			break;
		case 1:
			panel.alpha = Mathf.MoveTowards(panel.alpha ,1,5*Time.deltaTime);
			delay-=Time.deltaTime;
			if(delay<=0){
				st = 2;
			}
			break;
		case 2:
			panel.alpha = Mathf.MoveTowards(panel.alpha ,0,5*Time.deltaTime);
			break;
		}
	}
}
