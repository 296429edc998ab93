/*
 * Turns mouse drags into a yaw and pitch for this object, and turns scroll-wheel input into a
 * uniform zoom of its scale. OnGUI handles each event and then rebuilds the rotation, applying yaw
 * about world Y and then pitch about the already-yawed X axis.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {
	
	public float X = 0;
	public float Y = 0;
	public float Speed = 0.2f;
	
	public float MaxY = 60;
	public float MinY = -10;
	
	// Use this for initialization
	void Start () {		
		transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI () {
		if (Event.current.type == EventType.MouseDrag) {
			// Adding 360 before the modulo keeps yaw in [0,360) for ordinary drags. For example,
			// X=5 with delta.x=-50 gives 5-10+360=355.
			X = (X + Speed * Event.current.delta.x + 360) % 360;
			Y = Mathf.Clamp(Y + Speed * Event.current.delta.y, MinY, MaxY);						
		}
		if(Event.current.type == EventType.ScrollWheel)
		{
				// Each scroll step multiplies the scale by 0.99 to the power of minus delta.y, so
				// delta.y=3 grows the scale by about 3%.
				transform.localScale*=Mathf.Pow(0.99f,-Event.current.delta.y);
		}
		transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);		
	}
}
