/*
 * A platform the player jumps onto, driving its own animations through Animator triggers. On
 * landing, checkEndStage judges whether the player hit the center, lets props react, adds score
 * and asks stageManager for the next stage. The run state lives in GameCache keys shared with prop
 * and stageManager, so the order of steps inside checkEndStage matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class stage : MonoBehaviour 
{
    Animator _animator_tmp;
    int stage_score;
    int special_stage_score;//判断环节额外加分
    /// <summary>
    /// Horizontal radius around the stage's center within which a landing counts as a center hit.
    /// </summary>
    float comb_jump_dis = 0.36f;
    GameObject StageManger_tmp;
    GameObject player_tmp;
    public GameObject zhongxin_obj, zhongxin_TX_obj;
    GameObject stage_animator_root;

	// Initialization
	void Start () {
        _animator_tmp = GetComponent<Animator>();
        stage_score = 1;
        special_stage_score = 2;
        StageManger_tmp= GameObject.FindGameObjectWithTag("StageManager");
        stage_animator_root = gameObject.transform.Find("Model").gameObject;
        player_tmp = GameObject.FindGameObjectWithTag("Player");
        // Shows the center marker only if the previous landing was a center hit, as read when this
        // stage starts.
        zhongxin_obj.SetActive(GameCache.Instance.ReadBoolDate(GlobleValue.key_center_point, false));
        zhongxin_TX_obj.SetActive(false);
	}
	
	// Executed every frame
	void Update () {
	}

    public void stageReady() {
        _animator_tmp.SetTrigger("stageReady");
    }
    public void stageBounce() {
        _animator_tmp.SetTrigger("stageBounce");
    }
    public void stageBlend() {
        // Maps the model's y scale to a blend value: a scale of 1 stays 1, 0.75 gives 0.5, and 0.5
        // gives 0.
        float stageY = 1 - (1 - stage_animator_root.transform.localScale.y) / 0.5f;
        _animator_tmp.SetFloat("stageY", stageY);
        _animator_tmp.SetTrigger("stageBlend");
    }
    public void stageClean() {
        _animator_tmp.SetTrigger("stageClean");
        // DontRequireReceiver lets stages that carry no prop skip this call without an error.
        gameObject.BroadcastMessage("propCheck", false, SendMessageOptions.DontRequireReceiver);
    }
    void OnCollisionEnter(Collision collision){
	}

    public void checkEndStage() {
        // checkStageCenter must run first, because propCheck reads key_center_point and
        // calculateScore reads the updated key_comb_jump.
        checkStageCenter();
        gameObject.BroadcastMessage("propCheck", true);
        calculateScore();
        StageManger_tmp.SendMessage("CreateNextJumpStage",gameObject);
    }

    void checkStageCenter(){
        int tmp_comb_jump = GameCache.Instance.ReadIntDate(GlobleValue.key_comb_jump, 0);
        Vector3 center_distance = gameObject.transform.position - player_tmp.transform.position;
        // Dropping y leaves only the horizontal offset. An offset of 0.3 by 0.2 gives about 0.361,
        // just outside 0.36, which resets the streak to 0.
        center_distance = new Vector3(center_distance.x, 0, center_distance.z);
        float distance = Mathf.Sqrt(center_distance.sqrMagnitude);
        if (distance <= comb_jump_dis)
        {
            GameCache.Instance.ChangeBoolDate(GlobleValue.key_center_point, true);
            tmp_comb_jump ++;
        }
        else
        {
            GameCache.Instance.ChangeBoolDate(GlobleValue.key_center_point, false);
            tmp_comb_jump = 0;
        }
        zhongxin_obj.SetActive(false);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_comb_jump, tmp_comb_jump, false);
    }

    void calculateScore(){
        int baseScore = GameCache.Instance.ReadIntDate(GlobleValue.key_score_jishu, 1);//连续得分系数
        int tmp_center_jump = GameCache.Instance.ReadIntDate(GlobleValue.key_comb_jump, 0);//连续得分计数
        
        if (tmp_center_jump > 0) {
            // special_stage_score is 2, so a third center hit in a row with a factor of 1 scores 2
            // times 3 times 1, which is 6.
            int tmp_score = special_stage_score * tmp_center_jump * baseScore;
            player_tmp.BroadcastMessage("playerModel_TX", "zhongxin");
            GameCache.Instance.ChangeIntDate(GlobleValue.key_game_score, tmp_score);
            zhongxin_TX_obj.SetActive(true);
            StartCoroutine(texiao_clean());
        } else {
            int tmp_score = stage_score * baseScore;
            GameCache.Instance.ChangeIntDate(GlobleValue.key_game_score,tmp_score);
            player_tmp.BroadcastMessage("playerModel_TX", "luodi");
        }
        GameCache.Instance.ChangeIntDate(GlobleValue.key_jump, 1);
        GameCache.Instance.ChangeIntDate(GlobleValue.key_score_jishu, 1, false);//清空连续得分系数
    }
    public void stageBlendFinish() {
        player_tmp.BroadcastMessage("playerJumpOver");
    }

    IEnumerator texiao_clean(){
        // Hides the center effect 0.8 seconds after calculateScore showed it.
        yield return new WaitForSeconds(0.8f);
        zhongxin_TX_obj.SetActive(false);
    }
}
