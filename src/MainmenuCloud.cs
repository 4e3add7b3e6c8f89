/*
 * Scrolls a cloud sideways at a random speed and sends it back to its start position once it
 * drifts off screen, picking a new speed for each pass.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/MainmenuCloud")]
public class MainmenuCloud : MonoBehaviour 
{
    private Vector3 lastPos;

    private float speed;

    public Type m_type;

	// Use this for initialization
	void Start () 
    {
        lastPos = transform.position;
        randomSpeed();

	}
	
	// Update is called once per frame
	void Update () 
    {
        // Type1 moves right and wraps once world x passes 15; Type2 moves left and wraps once
        // world x drops below -13.
        switch (m_type)
        {
            case Type.Type1:
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
                if (transform.position.x > 15f)
                {
                    randomSpeed();
                    transform.position = lastPos;
                }

                break;

            case Type.Type2:
                transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
                if (transform.position.x < -13f)
                {
                    randomSpeed();
                    transform.position = lastPos;
                }
                break;
        }
	}


    void randomSpeed()
    {
        // The integer overload gives 1, 2, 3 or 4 units per second, never 5.
        speed =  Random.Range(1, 5);
    }

    public enum Type
    {
        Type1,
        Type2
    }
}
