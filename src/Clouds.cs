using UnityEngine;

[AddComponentMenu("MyGame/Clouds")]
public class Clouds : MonoBehaviour
{
	public Transform[]trans_cloud;
	public float time;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		time-=Time.deltaTime;
		if(time<=0){
		
			// Spawns a random cloud 0 to 18 units above the spawner.
			Instantiate(trans_cloud[Random.Range(0,trans_cloud.Length)],transform.position+new Vector3(0,Random.Range(0f,18f),0),Quaternion.identity);
			// Integer range, so the next spawn comes after 2 to 9 whole seconds.
			time=Random.Range(2,10);
		}
	}
}
