using UnityEngine;

/// <summary>
/// 进入关卡时扣体力的心: 从预制体的位置飞到关卡按钮上, 到达后销毁(RankSceneManager等它为null才可再点).
/// </summary>
public class heartfx : MonoBehaviour {

	Vector3 target;
	bool isMove = false;

	public void init(Vector3 target)
	{
		this.target = target;
		iTween.moveTo(gameObject, 0.5f, 0f, target);
		isMove = true;
	}

	// Update is called once per frame
	void Update () {
		if (isMove && Vector3.Distance(transform.position, target) < 0.1f)
		{
			Destroy(gameObject);
		}
	}
}
