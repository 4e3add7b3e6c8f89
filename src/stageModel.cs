/*
 * On Start, picks a random prefab from stage_model_list; because the integer Random.Range excludes
 * its upper bound, every index can come up. The prefab is cloned as a child at the local origin,
 * keeping its own local rotation and taking unit scale. showYinYing is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class stageModel : MonoBehaviour {
    public List<GameObject> stage_model_list;

    // Use this for initialization
    void Start() {
        randomModel();
    }

    // Update is called once per frame
    void Update() {

    }

    void randomModel() {
        int model_id = Random.Range(0,stage_model_list.Count);
        GameObject model_tmp = stage_model_list[model_id];
        GameObject model = Instantiate(model_tmp,Vector3.zero, gameObject.transform.rotation) as GameObject;
        model.transform.parent = gameObject.transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = model_tmp.transform.localRotation;
        model.transform.localScale = new Vector3(1,1,1);
    }

    void showYinYing() {

    }
}
