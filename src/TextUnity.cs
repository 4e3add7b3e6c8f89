using UnityEngine;

/// <summary>
/// On mouse release over any collider within 100 units, moves this object and cam toward the hit point.
/// It stops once x and y are each within 0.01 of the hit point.
/// </summary>
[AddComponentMenu("MyGame/Text/TextUnity")]
public class TextUnity : MonoBehaviour {

	private Vector3 velocity;
	private Vector3 startPos;
	private bool canMove=false;
	private float speed=1;
	public Camera cam;
	public Transform targetPos;
	private RaycastHit hit=new RaycastHit();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,100)&&null!=hit.transform)
			{
				print("can move");
				startPos=transform.position;
				velocity=hit.point-startPos;
				canMove=true;
			}
		}
		if(canMove&&null!=hit.transform)
		{
			print("ready for move");
			print(transform.position.ToString()+hit.point.ToString());
			if(transform.position.x-hit.point.x>0.01f|| transform.position.x-hit.point.x<-0.01f
			  	||transform.position.y-hit.point.y>0.01f|| transform.position.y-hit.point.y<-0.01f)
			{
				print ("moving");
				// Unit direction times speed per second: velocity (3,4,0) gives a step of
				// (0.6,0.8,0)*speed*deltaTime.
				transform.Translate(velocity/velocity.magnitude*speed*Time.deltaTime);
				cam.transform.Translate(velocity/velocity.magnitude*speed*Time.deltaTime);
				cam.transform.LookAt(transform.position);
			}
			else
			{
				print("can not move");
				canMove=false;
			}
		}
	}
}
