/*
 * Passes each physics step's Time.fixedDeltaTime to MyGameManager.Instance.FixedUpdate; its other
 * callbacks are empty.
 */
using UnityEngine;
/*
主循环
*/
public class MainLoop_Sprite : MonoBehaviour 
{
	
	// 初始化
	void Start () 
	{
        
	}
	void Update () 
	{
	}

    void FixedUpdate()
    {
        float delatTime = Time.fixedDeltaTime;
        MyGameManager.Instance.FixedUpdate(delatTime);
    }
	
	void OnDestroy()
	{
        
	}
}
