/*
 * A pickup that sits on a stage. setPropType gives it a model and a name, and stage broadcasts
 * propCheck to it on landing and on cleanup. While the PlayerPrefs count Teach_XiaoYouXi is below
 * 3, landing on a named prop shows a teaching step instead. After that, landing adds one to the
 * GameCache counter that matches the name and hides the prop. With no name, or on cleanup, it only
 * plays a jump sound.
 */
using UnityEngine;

public class prop : MonoBehaviour 
{
    private GameObject player_tmp;
    string prop_name;
	// Initialization
	void Start () {
		player_tmp = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Executed every frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
	}

    /// <summary>
    /// isNormal is true from stage.checkEndStage and false from stage.stageClean; by then
    /// checkStageCenter has already set key_center_point.
    /// </summary>
    public void propCheck(bool isNormal) {
        if (prop_name != null && isNormal)
        {
            int teach_xiaoyouxi = PlayerPrefs.GetInt("Teach_XiaoYouXi");
            if (teach_xiaoyouxi < 3)
            {
                newTeaching.instance.showTeaching(100 + teach_xiaoyouxi);
                PlayerPrefs.SetInt("Teach_XiaoYouXi", teach_xiaoyouxi + 1);
                gameObject.SetActive(false);
                return;
            }
            if (prop_name == "jinbi")
            {
                MySoundManager.Instance.playYinXiao(GlobleValue.Audio_ID.Prop_Coin);
                GameCache.Instance.ChangeIntDate(GlobleValue.key_jinb_jishu, 1);
                player_tmp.BroadcastMessage("playerModel_TX", "jinbi");
            }
            else if (prop_name == "putao")
            {
                GameCache.Instance.ChangeIntDate(GlobleValue.key_putao_jishu, 1);
            }
            else if (prop_name == "tieqiu")
            {
                GameCache.Instance.ChangeIntDate(GlobleValue.key_tieqiu_jishu, 1);
            }
            else if (prop_name == "zhadan")
            {
                GameCache.Instance.ChangeIntDate(GlobleValue.key_zhadan_jishu, 1);
            }
            gameObject.SetActive(false);
        }else{
            if (GameCache.Instance.ReadBoolDate(GlobleValue.key_center_point, false))
            {
                MySoundManager.Instance.playYinXiao(GlobleValue.Audio_ID.Player_JumpCenter);
            }else{
                MySoundManager.Instance.playYinXiao(GlobleValue.Audio_ID.Player_Jump);
            }
            prop_name = "";
        }
    }

    public void setPropType(GameObject prop_prefab) {
        // propCheck compares the prefab asset's name, read before cloning, against "jinbi",
        // "putao", "tieqiu" and "zhadan". Any other name only hides the object.
        prop_name = prop_prefab.name;
        GameObject prop_obj = GameObject.Instantiate(prop_prefab) as GameObject;
        prop_obj.transform.parent = gameObject.transform;
        prop_obj.transform.localPosition = Vector3.zero;
        prop_obj.transform.localScale = new Vector3(1, 1, 1);
    }
}
