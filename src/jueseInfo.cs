/*
 * Awake collects the children juese1 to juese5 into an array, wires the three buttons by child
 * name through UIEventListener and hides the panel. The 1-based show_id is the only state, and
 * updateShow turns on just the child at index show_id - 1.
 */
using UnityEngine;

/// <summary>
/// 角色信息面板: 打开时展示当前使用的角色("use_juese" 1~5), 右箭头换下一个, 使用按钮选用已有的角色, 关闭按钮隐藏.
/// </summary>
public class jueseInfo : MonoBehaviour {

	public static jueseInfo instance;

	private GameObject[] juese = new GameObject[5];
	private int show_id = 1;

	void Awake()
	{
		instance = this;
		for (int i = 0; i < juese.Length; i++)
		{
			juese[i] = transform.Find("juese" + (i + 1)).gameObject;
		}
		UIEventListener.Get(transform.Find("right_arrow").gameObject).onClick = click_right_arrow;
		UIEventListener.Get(transform.Find("useb").gameObject).onClick = click_useb;
		UIEventListener.Get(transform.Find("closeb").gameObject).onClick = click_closeb;
		gameObject.SetActive(false);
	}

	public void toShow()
	{
		// With no saved key GetInt gives 0, which matches no child, so all five stay hidden until
		// the arrow gives 0 % 5 + 1 = 1.
		show_id = PlayerPrefs.GetInt("use_juese");
		gameObject.SetActive(true);
		updateShow();
	}

	public bool isShow()
	{
		return gameObject.activeSelf;
	}

	public void click_right_arrow(GameObject g)
	{
		// Steps 1 to 5 and wraps back round, as in 5 % 5 + 1 = 1.
		show_id = show_id % juese.Length + 1;
		updateShow();
	}

	//角色1总是有的, 其他的要有"has_juese"+id (签到和跳一跳给的)
	public void click_useb(GameObject g)
	{
		if (show_id == 1 || PlayerPrefs.GetInt("has_juese" + show_id) == 1)
		{
			PlayerPrefs.SetInt("use_juese", show_id);
		}
	}

	public void click_closeb(GameObject g)
	{
		gameObject.SetActive(false);
	}

	//只显示当前的角色
	private void updateShow()
	{
		for (int i = 0; i < juese.Length; i++)
		{
			juese[i].SetActive(i + 1 == show_id);
		}
	}
}
