/*
 * Glides the camera toward a ground point set by moveCamera, and zooms out toward 12 times the
 * game level; both steps run in FixedUpdate. A move starts at speed 8 toward the target (17.6
 * units per second after the 2.2 factor) and slows while its speed is above 6. When the camera
 * gets within about 0.45 units, it stops and the ground object snaps to the target.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;
public class MainCameraMove : MonoBehaviour {

	private Vector3 target_position;
	private Vector3 move_position;
	public Camera cur_camera;
	public GameObject ground_tmp;
	float target_orthographicSize;
	//背景图
	List<Color> bg_list = new List<Color>();
	int color_id = -1;
	// Use this for initialization
	void Start () {
		target_orthographicSize = -1;
		target_position = Vector3.zero;
		bg_list.Add(new Color(0.55f,0.75f,0.75f));
		bg_list.Add(new Color(0.75f,0.55f,0.55f));
		bg_list.Add(new Color(0.75f,0.55f,0.75f));
		bg_list.Add(new Color(0.55f,0.75f,0.55f));
		bg_list.Add(new Color(0.75f,0.75f,0.55f));
		bg_list.Add(new Color(0.55f,0.55f,0.75f));
	}
	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate(){
		if (target_orthographicSize > 0) {
			// Grows by 20 units per second until it reaches the target size, then -1 turns zooming
			// off.
			cur_camera.orthographicSize += Time.fixedDeltaTime * 20;
			if( cur_camera.orthographicSize >= target_orthographicSize ){
				target_orthographicSize = -1;
			}
		}
		if( move_position != Vector3.zero ){
			//移动整个摄像机
			Vector3 temp_p = move_position * Time.fixedDeltaTime * 2.2f;
			// A squared distance of 0.2 is about 0.45 units.
			if( (target_position - gameObject.transform.position).sqrMagnitude > 0.2f  ){
				transform.position += temp_p ;
				if( move_position.sqrMagnitude > 6*6 ){
					// Each fixed step removes 0.11 of speed while the speed is above 6; from 8,
					// that takes about 19 steps.
					move_position -= temp_p.normalized * 0.11f;
				}
			}else{
				move_position = Vector3.zero;
				ground_tmp.transform.position = target_position;
			}
		}
	}
	//摄像机的跟随动作
	public void moveCamera( Vector3 target_p ){
		//只是再x上不改变
		target_p = new Vector3( target_p.x, 0 ,target_p.z);
		// The target is flattened to y 0 first; a target of exactly zero is ignored.
		if (target_p != Vector3.zero) {
			move_position = (target_p - gameObject.transform.position).normalized * 8f;
			target_position = target_p;
			ChangeGameLevel();
		}
	}
	//检测游戏水平的改变
	void ChangeGameLevel(){
		int gameLevel2 = GameCache.Instance.ReadIntDate ("tmp_game_level", 3);
		// The default level 3 gives a target of 36. If the camera is already at least that size,
		// -1 is stored, so the camera never shrinks.
		target_orthographicSize = cur_camera.orthographicSize < 12 * gameLevel2 ? 12 * gameLevel2 : -1;
	}


	//背景UI的动态切换
	void randomGroundColor(){
	}

}
