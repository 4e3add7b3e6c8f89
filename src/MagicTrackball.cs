/*
 * A ball whose movement depends on m_type. Type1 flies along its local z until its world x leaves
 * about -3.05 to 2.9; it then hands its remaining lifeTime to Gun.instance and is destroyed. Type2
 * arcs toward GameManager.instance.targetpos. Both are destroyed when lifeTime runs out, so
 * lifeTime must be set after creation or the ball goes on its first Update. faceTo records the
 * last contact: 1 for a bound, -1 for a jelly, 2 for a side exit. The static isShow decides
 * whether the Plane child is visible.
 */
using System;
using UnityEngine;

[AddComponentMenu("MyGame/MagicTrackball")]
public class MagicTrackball : MonoBehaviour
{
	[Serializable]
	public class Color
	{
		public Texture m_texture;
		public Jelly.TYPE_ID type;
	}
	/// <summary>
	/// A linear search over colors; if types repeat, the first matching entry wins.
	/// </summary>
	private Texture getColor(Jelly.TYPE_ID type)
	{
		Color[] array = this.colors;
		for (int i = 0; i < array.Length; i++)
		{
			Color color = array[i];
			if (color.type == type)
			{
				return color.m_texture;
			}
		}
		return null;
	}
	private void Awake()
	{
		MagicTrackball.instance = this;
	}
	/// <summary>
	/// Puts the texture listed for type on the shown Plane's material (null when none is listed).
	/// </summary>
	public void setColor(Jelly.TYPE_ID type)
	{
		if (this.ballmat == null)
		{
			this.ballmat = base.transform.Find("Plane").renderer.material;
		}
		this.ballmat.mainTexture = this.getColor(type);
	}
	private void Start()
	{
		// Type2 fixes its target and its starting distance here, before its first Update.
		switch (this.m_type)
		{
		case MagicTrackball.Type.Type1:
			this.tempscale = 0.15f;
			break;
		case MagicTrackball.Type.Type2:
			this.tempscale = 0.3f;
			this.toShoot();
			break;
		}
		this.faceTo = 0;
		this.setPlaneShow(MagicTrackball.isShow);
	}
	public void setScale(float scale)
	{
		this.scale = scale;
		base.transform.localScale = new Vector3(scale, scale, scale);
	}
	public void setPlaneShow(bool isb)
	{
		if (this.plane == null)
		{
			this.plane = base.transform.Find("Plane").gameObject;
		}
		this.plane.gameObject.SetActive(isb);
	}
	public void setColliderR(float r)
	{
		if (this.collider_sp == null)
		{
			this.collider_sp = base.GetComponent<SphereCollider>();
		}
		this.collider_sp.radius = r;
	}
	private void Update()
	{
		if (this.m_type == MagicTrackball.Type.Type1)
		{
			base.transform.localPosition += new Vector3(0f, 0f, this.sp * Time.deltaTime);
			if (base.transform.position.x <= -3.05f || base.transform.position.x >= 2.9f)
			{
				Gun.instance.getTrackballHitScale = this.lifeTime;
				UnityEngine.Object.Destroy(base.gameObject);
				this.faceTo = 2;
			}
		}
		else
		{
			if (this.m_type == MagicTrackball.Type.Type2)
			{
				this.Type2Move();
			}
		}
		if (this.lifeTime > 0f)
		{
			this.lifeTime -= Time.deltaTime;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	private void Type2Move()
	{
		Vector3 vector = GameManager.instance.targetpos;
		base.transform.LookAt(vector);
		// The pitch-up angle shrinks with closeness. If the ball started 4 units away and is now 2
		// from targetpos, the angle is 0.5 × 65 = 32.5 degrees; at the start distance or farther
		// it is 65, and near the point it is 0, so the arc flattens as it closes in.
		float num = Mathf.Min(1f, Vector3.Distance(base.transform.position, vector) / this.distanceToTarget) * 65f;
		base.transform.rotation = base.transform.rotation * Quaternion.Euler(Mathf.Clamp(-num, -65f, 65f), 0f, 0f);
		float num2 = Vector3.Distance(base.transform.position, this.target);
		if (num2 < 0.2f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			this.move = false;
		}
		// The ball is also removed once it is past the target's z.
		if (base.transform.position.z < vector.z)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// The step is capped at the remaining distance to the stored target, so one frame never
		// carries it past that point.
		base.transform.Translate(Vector3.forward * Mathf.Min(this.speed * Time.deltaTime, num2));
	}
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("bound"))
		{
			this.faceTo = 1;
		}
		else
		{
			if (other.gameObject.CompareTag("jelly"))
			{
				Jelly component = other.gameObject.GetComponent<Jelly>();
				// A jelly that is already being shot, or moving from a shot, does not count as a
				// contact.
				if (component && component.m_state != Jelly.State.BESHOOT && component.m_state != Jelly.State.SHOOTMOVE)
				{
						this.faceTo = -1;
				}
			}
		}
	}
	private void toShoot()
	{
		this.target = GameManager.instance.targetpos;
		this.move = true;
		this.distanceToTarget = Vector3.Distance(base.transform.position, this.target);
	}
	public enum Type
	{
		Type1,
		Type2
	}
	private float scale = 0.6f;
    private float far = 1f;
    public static MagicTrackball instance;
    private Material ballmat;
	public MagicTrackball.Color[] colors;
	private GameObject plane;
	public MagicTrackball.Type m_type;
	[HideInInspector]
	public float lifeTime;
	private float tempscale = 0.2f;
	[HideInInspector]
	public int faceTo;
	[HideInInspector]
	public static bool isShow;
	private SphereCollider collider_sp;
	private float sp = 5f;
	private Vector3 target;
	private float distanceToTarget;
	private float speed = 5f;
	private bool move = true;
}
