/*
 * Slides one cloud between its resting local position and a point 20 units to its left or right,
 * the side picked at random each time. Start records the rest point, parks the cloud off to one
 * side and registers it with Ice_Clouds.instance, which then calls toAppear and toLeave for every
 * registered cloud.
 */
using UnityEngine;

public class IceCloudFX : MonoBehaviour
{
		Vector3           lastPos;
		public static     IceCloudFX instance;
		// Use this for initialization
		void Start ()
		{
				instance         = this;
				lastPos            = transform.localPosition;
				int type 				= UnityEngine.Random.Range(0,2);
				float indexX	  = (type==0?-20:20);
				Vector3 newPos 	= lastPos+new Vector3(indexX,0.0f,0.0f);
				transform.localPosition = newPos;
		    Ice_Clouds.instance.addClouds(this);
		}
		
		public void toAppear(){
					int type 				= UnityEngine.Random.Range(0,2);
					float indexX	  = (type==0?-20:20);
					Vector3 newPos 	= lastPos+new Vector3(indexX,0.0f,0.0f);
					transform.localPosition = newPos;
					// Jumping out first means the tween always runs inward to the rest point.
					iTween.moveTo(gameObject,UnityEngine.Random.Range(0.5f,1.0f),UnityEngine.Random.Range(0.5f,1.0f),lastPos);
		}

		public void toLeave(){
					int type 				= UnityEngine.Random.Range(0,2);
					float indexX	  = (type==0?-20:20);
					Vector3 newPos 	= lastPos+new Vector3(indexX,0.0f,0.0f);
					iTween.moveTo(gameObject,UnityEngine.Random.Range(0.5f,1.0f),UnityEngine.Random.Range(0.5f,1.0f),newPos);
		}

		// Update is called once per frame
		void Update ()
		{

		}
}
