/*
 * Stays hidden until given a target, then each frame turns to face it about Y only. The pointer
 * does the full LookAt, and only its yaw is copied to this object.
 */
using UnityEngine;

public class LookPark : MonoBehaviour {
	
	public Transform pointer;
	public Transform look;
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (this.look == null) {
			return;
		}
		
		pointer.LookAt( this.look );
		
		transform.rotation = Quaternion.Euler(0, pointer.rotation.eulerAngles.y, 0);
		
	}
	
	public void SetLookTarget(Transform target)
	{
		this.look = target;
		if (this.look == null) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
		}
	}
}
