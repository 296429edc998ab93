/*
 * Makes the object bob up and down. Every distime seconds it starts a DOTween move of local Y to
 * +posY or -posY, in turn, and each move lasts distime seconds.
 */
using UnityEngine;
using DG.Tweening;

public class boatMovey : MonoBehaviour {
	public float time=0f;
	public float posY=0.5f;
	public float distime=0.5f;
	public bool istop=true;
	void Start () {
	
	}
	
	void Update () {
		time+=Time.deltaTime;
		if(time>distime){
			if(istop){
				transform.DOLocalMoveY(posY,distime);

			}else{
				transform.DOLocalMoveY(-posY,distime);
			}
			istop=!istop;
			time=0f;
		}
	}
}
