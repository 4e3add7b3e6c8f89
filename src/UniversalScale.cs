/*
 * Animates a transform's scale frame by frame through stages held in st. It grows to maxScale,
 * settles to 1 and holds; toLeave sends it from any stage to shrinking until it reaches 0. The
 * caller must call upDateScale every frame, and the enter, leave and live checks read only st.
 */
using UnityEngine;

/*
 * 
 * 	通用缩放脚本
 * 
 * 
 * */
public class UniversalScale
{	
	Transform trans;
	
	float scale=0;
	float maxScale;//缩放规模
	float minScale;//缩放规模
	
	float localScalew,localScaleh;
	//缩放速度
	float sp;
	
	//进程
	int st=0;/*0,正式缩放之前；
				1,正在正式缩放；
				2,正式缩放完；
				3，正在缩小；
				4，缩小完毕*/
	
	public UniversalScale(Transform trans,float maxScale,float minScale,float localScalew,float localScaleh,float sp)
	{
		this.trans = trans;
		this.maxScale = maxScale;
		this.minScale  = minScale;
		this.localScalew = localScalew;
		this.localScaleh = localScaleh;
		this.sp = sp;
		
		trans.localScale=new Vector3(localScalew*minScale,localScaleh*minScale,1);
	}
	
	#region 外部接口
	
	public void toLeave()
	{
		st=3;
	}
	
	#endregion
	
	public void upDateScale()
	{
		
		
		switch (st) 
		{
		case 0:
			// The phase steps by sp × deltaTime; with sp 2 and deltaTime 0.1 that is 0.2 per
			// frame. MoveTowards lands exactly on its target, so the equality checks do end each
			// stage.
			scale = Mathf.MoveTowards(scale,maxScale,sp*Time.deltaTime);
			if(scale==maxScale)
			{
				st=1;
			}
			break;
		case 1:
			scale = Mathf.MoveTowards(scale,1,sp*Time.deltaTime);
			if(scale==1)
			{
				st=2;
			}
			break;
		case 2:
			
			break;	
		case 3:
			scale = Mathf.MoveTowards(scale,0,sp*Time.deltaTime);
			if(scale==0)
			{
				st=4;
			}
			break;
		}
		// scale starts at 0, so the first update replaces the minScale size set in the
		// constructor.
		trans.localScale=new Vector3(localScalew*scale,localScaleh*scale,1);
	}
	
	public bool isEnterOver()
	{
		return st==2;
	}
	
	
	public bool isLeaveOver()
	{
		return st==4;
	}
	
	public bool isLive()
	{
		return st>=0&&st<4;
	}
	

}
