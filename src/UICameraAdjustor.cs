using UnityEngine;

[AddComponentMenu("MyGame/ScreenAdaptation/UICameraAdjustor")]
public class UICameraAdjustor : MonoBehaviour {

	//root panel width / height ratio,
	//use this to calculate the final camera size.

	private float device_width;
	private float device_height;

	private float standard_width = 720f;
	private float standard_height = 1280f;
	
	void  Awake ()
	{
		//Get the current screen size.
		
		device_width = Screen.width;
		device_height = Screen.height;
		SetCameraSize();
	}
	
	void  SetCameraSize ()
	{
		float size_scale = 0f;
		
		//Get the real aspect ratio.
		float relative_ratio = standard_width / standard_height;
		// The camera is changed only when the screen is narrower than 720:1280. For 1080x2160:
		// 0.5625 / 0.5 = 1.125. Wider screens keep the camera's own size.
		float my_ratio = device_width / device_height;
		//If my_ratio is lower than relative_ratio, meaning the current screen is longer than the root panel.
		//Then we have to adjust the camera size to fit the current screen.
		if (my_ratio<relative_ratio)
		{
			size_scale = relative_ratio / my_ratio;
			camera.orthographicSize=size_scale;
		}
	}
	
	
}
