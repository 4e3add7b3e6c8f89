/*
 * Plays the Animator's out state at random intervals. While still is idle, a timer drawn between
 * delayMin and delayMax counts down, then out is set. Once out has played through, still is set
 * again, and the timer already redrawn counts down again. Each bool is cleared once its state is
 * entered.
 */
using UnityEngine;
[AddComponentMenu ("MyGame/AniLater")]
public class AniLater : MonoBehaviour {
    Animator ani;
    public float delayMin;
    public float delayMax;
    float time;
    void Start () {
        ani = GetComponent<Animator>();
        ani.SetBool("still",true);
        ani.SetBool("out",false);
        time = Random.Range(delayMin,delayMax);
    }
    void Update () {
        AnimatorStateInfo info = ani.GetCurrentAnimatorStateInfo(0);
        if(info.IsName("Base Layer.still") && !ani.IsInTransition(0)){
            ani.SetBool("still",false);
            time -= Time.deltaTime;
            if(time < 0){
                time = Random.Range(delayMin,delayMax);
                ani.SetBool("out",true);
            }
        }else if(info.IsName("Base Layer.out") && !ani.IsInTransition(0)){
            ani.SetBool("out",false);
            if(info.normalizedTime >= 1){
                ani.SetBool("still",true);
            }
        }
	}
}
