/*
 * Sends this object around a looping path. Start copies the world positions of the g_paths
 * objects. Once the delay runs out, Update hands them to iTweenNew as a linear, looping path move
 * taking time seconds. The st field makes the move start only once.
 */
using UnityEngine;
using System.Collections;

public class RegistrationPigMusic : MonoBehaviour {
	public GameObject[] g_paths;
	private Vector3[] paths;
	public float time;
	public float delay;
	private int st;
	// Use this for initialization
	void Start () {
		paths=new Vector3[g_paths.Length];
		for(int i=0;i<g_paths.Length;i++){
			paths[i]=g_paths[i].transform.position;
		}
	}
	
	/// <summary>
	/// Builds the iTweenNew argument table, adding a look target only when asked, and starts the
	/// move with no extra delay.
	/// </summary>
	private void toMoveHash(Vector3[] paths,bool isLookAtPaths,bool isorienttopath,string looptype){
		Hashtable hash=new Hashtable();
            hash.Add("path",paths);
            hash.Add("easeType",iTweenNew.EaseType.linear);
            hash.Add("time",time);
            if(isLookAtPaths){
                hash.Add("looktarget",paths);
            }
            hash.Add("movetopath",false); 
            hash.Add("delay",0);
            hash.Add("loopType",looptype);
            hash.Add("orienttopath",isorienttopath);
            iTweenNew.MoveTo(gameObject,hash);
	}
	// Update is called once per frame
	void Update () {
		switch(st){
		case 0:
			delay-=Time.deltaTime;
			if(delay<0){
				toMoveHash(paths,false,false,"loop");
				st=1;
			}
			break;
		}
	}
}
