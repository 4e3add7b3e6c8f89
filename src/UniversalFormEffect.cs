/*
 * Drives a window's enter and leave animations with iTween and a countdown in delay. The owner
 * must call update every frame, because isEnterOver and isLeaveOver only become true once delay
 * reaches zero. Only mode 0 sets any delay; other modes play just the position tween, so entering
 * counts as finished straight away.
 */
using UnityEngine;
/*
 * 通用窗口进场退场效果
 * 
 * 
 * 
 * */
public class UniversalFormEffect {

	GameObject forms;
	float delay;
	int st=0;//进场0，  退场1
	
	int mode;
	Vector3 outPos;
	Vector3 targetPos;
	
	[HideInInspector]
	public int leaveMark;//跳转的情况
	
	public UniversalFormEffect(GameObject forms,int mode,Vector3 outPos,Vector3 targetPos)
	{
		init(forms,mode,outPos,targetPos);
	}
	
	public UniversalFormEffect(GameObject forms)
	{
		init(forms,0,new Vector3(0,1032,0),Vector3.zero);
	}
	
	public UniversalFormEffect(GameObject forms,Vector3 outPos)
	{
		init(forms,0,outPos,Vector3.zero);
	}
	
	private void init(GameObject forms,int mode,Vector3 outPos,Vector3 targetPos)
	{
		this.forms = forms;
		this.mode = mode;
		this.outPos = outPos;
		this.targetPos = targetPos;
		
		forms.transform.localPosition = outPos;
		forms.transform.localScale = new Vector3(1,1,0);
		
		// The scale tweens start 0.2, 0.35, 0.5, 0.65 and 0.8 seconds in, each lasting 0.2
		// seconds, so the last ends at 1.0, which matches delay = 1.
		iTween.moveTo(forms,0.3f,0,targetPos);
		switch (mode) 
		{
		case 0://缩放式
			iTween.scaleTo(forms,0.2f,0.2f,new Vector3(1.1f,0.9f,0.0f));
			iTween.scaleTo(forms,0.2f,0.35f,new Vector3(0.93f,1.07f,0.0f));
			iTween.scaleTo(forms,0.2f,0.5f,new Vector3(1.04f,0.96f,0.0f));
			iTween.scaleTo(forms,0.2f,0.65f,new Vector3(0.98f,1.02f,0.0f));
			iTween.scaleTo(forms,0.2f,0.8f,new Vector3(1.0f,1.0f,0.0f));
			delay=1;
			break;
		default:
			break;
		}
		leaveMark=0;
		st=0;
	}
	
	public bool isEnterOver()
	{
		return st==0&&delay<=0;
	}
	
	public void toLeave()
	{
		st=1;
		switch(mode)
		{
		case 0://缩放式
			iTween.moveTo(forms,0.3f,0,outPos);
			iTween.scaleTo(forms,0.3f,0,new Vector3(0.8f,1.2f,0.0f));
			// Both leave tweens last 0.3 seconds, so isLeaveOver turns true when they finish.
			delay = 0.3f;
			break;
		default:
			break;
		}
	
	}
	
	public bool isLeaveOver()
	{
		return st==1&&delay<=0;
	}
	
	public void update()
	{
		if(delay>0)
		{
			delay-=Time.deltaTime;
		}
		
	}
}
