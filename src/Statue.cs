/*
 * Plays a one-shot attack on the Animator's base layer. toAttack starts it only from the still
 * state, and Update spawns FX_Statue once the attack clip has played through, then switches back
 * to still.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Statue")]
public class Statue : MonoBehaviour {
    private Animator m_ani;
    public static Statue instance;
    /// <summary>
    /// Set by toAttack and cleared when the attack ends, so the effect spawns once per attack even
    /// though the check runs every frame.
    /// </summary>
    public bool isAttack = false;

    public Transform FX_Statue;
    // Use this for initialization
    void Start () {
        m_ani = GetComponent<Animator>();
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        AnimatorStateInfo info = m_ani.GetCurrentAnimatorStateInfo(0);
        // nameHash is compared with the full-path hash of the attack state, and the attack bool is
        // cleared on the first frame in that state.
        if (info.nameHash == Animator.StringToHash("Base Layer.attack")) {
            m_ani.SetBool("attack", false);
            if (info.normalizedTime >= 1.0f) {
                if (isAttack) {
                    // The effect is rotated -90 degrees about z and moved 1 unit along x and 1
                    // unit up from the statue.
                    Transform t = (Transform)Instantiate(FX_Statue, transform.position, Quaternion.identity);
                    Vector3 v = t.eulerAngles;
                    v.z -= 90;
                    t.eulerAngles = v;
                    v = t.position;
                    v.y += 1.0f;
                    v.x += 1.0f;
                    t.position = v;
                }
                m_ani.SetBool("still", true);
                isAttack = false;
            }
        }
	}

    public void toAttack() {
        AnimatorStateInfo info = m_ani.GetCurrentAnimatorStateInfo(0);
        if (info.nameHash == Animator.StringToHash("Base Layer.still")) {
            isAttack = true;
            m_ani.SetBool("still", false);
            m_ani.SetBool("attack", true);
        }
    }
}
