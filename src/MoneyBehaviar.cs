/*
 * Handles a coin pickup. When a collider on the Yatch layer enters, it awards 1500 coins and plays
 * a sound. It also places a "flycash" UI image at the coin's screen position and tweens that image
 * to the money icon. The coin's collider and renderer are turned off, the pickup counter is
 * increased and the money display is refreshed. Shortly afterwards hideflycash deactivates the
 * coin and destroys the image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MoneyBehaviar : MonoBehaviour {

    public LayerMask layers;

    /// <summary>
    /// 用于图片获得坐标的技巧 
    /// </summary>
    public Vector3 uiCashPosition;

    public MeshRenderer render;
    Image flycash;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Yatch"))
        {
            // The icon's world position is read at pickup time and becomes the end point of the
            // fly tween.
            uiCashPosition = GameRunCtrl.GetSingle().moneyimage.transform.position;
            flycash = GameObject.Instantiate(Resources.Load<Image>("flycash"));
            print(LayerMask.NameToLayer("Yatch"));
            Main.GetSingle().GainCoin(1500, true);
            SmoothFollow smoothfollow = GameRunCtrl.GetSingle().getCamera();
            // WorldToScreenPoint on the follow camera gives the pixel position where the coin
            // appears, which is used as the image's start.
            Vector3 pos = smoothfollow.followCamera.WorldToScreenPoint(transform.position);

            print(pos.ToString());
            // The image is parented under the canvas before being positioned and scaled, so it
            // shows on that canvas at scale 1.
            flycash.GetComponent<RectTransform>().transform.parent = GameRunCtrl.GetSingle().canva.transform;
            flycash.GetComponent<RectTransform>().position = new Vector2(pos.x, pos.y);
            flycash.transform.localScale = new Vector3(1, 1, 1);
            print(flycash.transform.position);
            GetComponent<AudioSource>().mute = !Main.GetSingle().isSoundOn;
            GetComponent<AudioSource>().Play();
            flycash.GetComponent<RectTransform>().DOMove(uiCashPosition, 0.5f);
            // At 0.53 s this runs just after the 0.5 s tween ends, so the image reaches the icon
            // before it is destroyed.
            Invoke("hideflycash", 0.53f);
            // Turning off the collider and renderer stops a second pickup and hides the coin while
            // the invoke is still pending.
            transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            render.enabled = false;
            GameRunCtrl.GetSingle().trigerStarNums++;
            GameRunCtrl.GetSingle().freshMoney();
        }
    }

    public void hideflycash()
    {
        transform.gameObject.SetActive(false);
        Destroy(flycash.gameObject);
    }
}
