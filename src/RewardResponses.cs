/*
 * Grants coins and animates a counting reward label. CoinRewardWithAnim reads the base reward from
 * DesiredMoney[0] and adds the bonus in DesiredMoney[1] on award levels. It then shows the money
 * image briefly and counts TargetText up over one second. TimeManager.scale is forced to 1 while
 * it counts, then restored, and the object is deactivated.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class RewardResponses : MonoBehaviour {
	public GameObject MoneyImage;
	public Text TargetText;
	public Text FlyText;
	public Text[] DesiredMoney;
	
	
	// Use this for initialization
	void Start () {	
		
	}
	
	public void CoinReward(int coin)
	{
		Main.GetSingle ().coin += coin;
	}
	public void CoinRewardWithAnim(float percent = 1)
	{
		// int.Parse throws if the label text is not a whole number.
		int totalAward = int.Parse(DesiredMoney[0].text);
		Main.GetSingle().coin += totalAward;

		if (Main.GetSingle().nowlevelIsAwardLevel) {
			int award = int.Parse(DesiredMoney[1].text);
			Main.GetSingle().coin += award;
			totalAward += award;
		}


		if (FlyText != null)
		{
			FlyText.text = "+" +TargetText.text;
		}
		if (MoneyImage != null )
		{
			MoneyImage.GetComponent<UITween>().SetShow();
			MoneyImage.GetComponent<UITween>().Hide();
			Invoke("hideAniMoney",0.4f);
		}
		
		
		if (TargetText != null )
		{
			GetComponent<AudioSource>().Play();
			float _timeScale = TimeManager.scale;
			TimeManager.scale = 1f;
			StartCoroutine(
				DoAnim(TargetText,totalAward,(int)(totalAward + totalAward * percent),1,()=> {
					TimeManager.scale = _timeScale;
					this.transform.gameObject.SetActive(false);
				})
			    );
		}
		
	}
	public void hideAniMoney()
	{
		MoneyImage.SetActive (false);
	}

	
	public IEnumerator DoAnim(Text numberText,int from,int to,float time = 2,Action callback = null)
	{
		float timer = 0;
		int startValue = int.Parse(numberText.text);
		Debug.Log ("Target Now : " + startValue);

		while(timer <= time)
		{
			Debug.Log("DoAnim");
			timer += Time.deltaTime;
			// The result is the label's starting value plus a share of (to − from), not from
			// itself; a label at 50 with from 100 and to 200 ends at 150. Mathf.Min keeps the last
			// frame exactly at the end value even though timer overshoots.
			numberText.text = ((int)(startValue + Mathf.Min(timer, time)/time * (to-from))).ToString();
			yield return null;
		}
		if (callback != null)
			callback();
		
	}


}
