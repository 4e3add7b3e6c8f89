/*
 * Builds the chain of platforms the player jumps along. Awake resets the run's GameCache keys, and
 * Start seeds the list with the two stages already placed. stage.checkEndStage reports each
 * landing to CreateNextJumpStage. When the landed stage is the newest one, it trims old stages,
 * picks an axis, and spawns the next stage through calculateNewStage and the CreateStage
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class stageManager : MonoBehaviour 
{
    public GameObject stage_prefab,cur_stage,end_stage;
    public float  nextJump_min_x,nextJump_max_x;
    public float nextJump_min_z, nextJump_max_z;
    public float stage_size_min, stage_size_max, stage_size_change;
    public List<GameObject> prop_prefab_list;
    int all_stages_count;
	Vector3 all_move_position;
    /// <summary>
    /// prop_tag is the chance per stage of a non-coin prop; jinbi_tag is the coin chance, which
    /// grows on each spawn while coins are not chosen.
    /// </summary>
    float prop_tag = 0.01f, jinbi_tag = 0.4f;
    List<GameObject> all_stages_list = new List<GameObject>();
    /// <summary>
    /// -1 means no countdown yet; otherwise this counts the further spawns before the axis flips.
    /// </summary>
    int NextChangeTag = -1;
    GameObject mainCamera_tmp;
	bool last_isX;
 
	void Awake(){
        GameCache.Instance.ChangeBoolDate(GlobleValue.key_nextStage_isX, true);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_game_level,1,false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_jinb_jishu, 0, false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_putao_jishu, 0, false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_tieqiu_jishu, 0, false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_zhadan_jishu, 0, false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_score_jishu, 1, false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_jump, 0, false);
        GameCache.Instance.ChangeBoolDate(GlobleValue.key_center_point, false);
	}
	// Initialization
	void Start () {
		last_isX = true;
        mainCamera_tmp = GameObject.FindGameObjectWithTag("CameraRoot");
        all_stages_count = 2;
        all_stages_list.Clear();
        all_stages_list.Add(cur_stage);
        all_stages_list.Add(end_stage);
        MySoundManager.Instance.playYinYue(GlobleValue.Audio_ID.BG_battle);
	}
	
	// Executed every frame
	void Update () {
	}
    public void CreateNextJumpStage(GameObject cur_onStage) {
        cur_stage = cur_onStage;
        // Only a landing on the newest stage spawns another; landing on an older stage just
        // updates cur_stage.
        if (cur_onStage == all_stages_list[all_stages_list.Count-1])
        {
            
            // Trimming runs before the new stage is added, so the list keeps at most ten old
            // stages plus the new one.
            while (all_stages_list.Count > 10)
            {
                Destroy(all_stages_list[0]);
                all_stages_list.RemoveAt(0);
            }
            bool isX = GameCache.Instance.ReadBoolDate(GlobleValue.key_nextStage_isX, true);
            if (NextChangeTag == 0)
            {
                // An integer Range excludes its maximum, so this gives 1 to 3. Counting the flip
                // call itself, each later run along one axis lasts 2 to 4 stages.
                NextChangeTag = UnityEngine.Random.Range(1, 4);
                isX = !isX;
                GameCache.Instance.ChangeBoolDate(GlobleValue.key_nextStage_isX, isX);
            }
            else
            {
                if (NextChangeTag == -1)
                {
                    // On the first call this gives 2 or 3 and is decremented at once, so the
                    // opening run along x lasts 2 or 3 stages.
                    NextChangeTag = UnityEngine.Random.Range(2, 4);
                }
                NextChangeTag--;
            }
            int count_tmp = 1;
            GameCache.Instance.ChangeIntDate(GlobleValue.key_game_level, count_tmp, false);//连续生成新平台计数
            calculateNewStage(isX,count_tmp);
            // calculateNewStage fills all_move_position synchronously, so the camera aims at the
            // midpoint between the landed stage and the new one, even though the new stage appears
            // later.
            mainCamera_tmp.SendMessage("moveCamera",cur_onStage.transform.position + all_move_position / 2);
        }
    }

    void calculateNewStage(bool isX,int stage_count){
        Vector3 new_pos,all_move;
		Vector3 new_stage_position = end_stage.transform.position;
        all_move_position = Vector3.zero;
        for (int i = 0; i < stage_count; i++)
        {
            all_stages_count++;
            if (isX)
            {
                new_pos = new Vector3(Random.Range(nextJump_min_x, nextJump_max_x), 0, 0);
            }
            else
            {
				new_pos = new Vector3(0, 0, Random.Range(nextJump_min_z, nextJump_max_z));
            }
            all_move_position += new_pos;
			last_isX = isX;
			new_stage_position += new_pos;
			StartCoroutine(CreateStage(new_stage_position, i * 0.2f));
        }
    }

	IEnumerator CreateStage(Vector3 new_stage_position,float delay_time){
		yield return new WaitForSeconds(delay_time);
		new_stage_position.y = 6;
		end_stage = Instantiate(stage_prefab, new_stage_position, gameObject.transform.rotation) as GameObject;

		int teach_xiaoyouxi = PlayerPrefs.GetInt("Teach_XiaoYouXi");
		// While Teach_XiaoYouXi is below 3, the stage gets prefab index 1 plus that count, in step
		// with the teaching turns that prop.propCheck spends.
		if(teach_xiaoyouxi < 3){
			switch(teach_xiaoyouxi){
			case 0:
				end_stage.BroadcastMessage("setPropType",prop_prefab_list[1]);
				break;
			case 1:
				end_stage.BroadcastMessage("setPropType",prop_prefab_list[2]);
				break;
			case 2:
				end_stage.BroadcastMessage("setPropType",prop_prefab_list[3]);
				break;
			}
			
		}else{
			if (jinbi_tag < 0.5f)
			{
				jinbi_tag += 0.01f;
			}
			// Range(1, 3) gives 1 or 2, so index 3 is used only during teaching. The coin roll is
			// made only when this roll fails.
			if (UnityEngine.Random.Range(0f, 1f) <= prop_tag)
			{
				prop_tag = 0.01f;
				int prop_skin_id_result = UnityEngine.Random.Range(1, 3);
				end_stage.BroadcastMessage("setPropType", prop_prefab_list[prop_skin_id_result]);
			}
			else if (UnityEngine.Random.Range(0f, 1f) <= jinbi_tag)
			{
				jinbi_tag = 0.4f;
				int prop_skin_id_result = 0;
				end_stage.BroadcastMessage("setPropType", prop_prefab_list[prop_skin_id_result]);
			}
		}
		// The size shrinks with the list length counted before this stage is added. With max 3,
		// change 0.2 and min 2, a count of 5 gives 2.4, and a count of 8 gives 1.8, which is
		// raised to 2.
		float stage_size_tmp = stage_size_max - (all_stages_list.Count - 2) * stage_size_change;
		if (stage_size_tmp < stage_size_min)
		{
			stage_size_tmp = stage_size_min;
		}
		all_stages_list.Add(end_stage);
		end_stage.transform.localScale = new Vector3(stage_size_tmp, 5, stage_size_tmp);
		end_stage.transform.parent = gameObject.transform;
	}

    public void getCurStageDistanece(Vector3 player_position ){
        // Requires a stage after cur_stage in the list, and measures only the horizontal distance
        // from the player to that stage.
        int indexofTest = all_stages_list.IndexOf(cur_stage);
        Vector3 dis_tmp = all_stages_list[indexofTest + 1].transform.position - player_position; 
        dis_tmp = new Vector3(dis_tmp.x, 0, dis_tmp.z);
        double dis_result = Mathf.Sqrt(dis_tmp.sqrMagnitude);
        GameCache.Instance.ChangeDoubleDate(GlobleValue.key_stage_dis, dis_result, false);
    }

}
