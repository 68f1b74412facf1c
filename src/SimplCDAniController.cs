/*
 * Plays a cooldown sprite: Awake hides the child labels Label1 to Label3, and Update drains
 * spCD.fillAmount and recycles the object to Pool once CDTime seconds have passed.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SimplCDAniController : MonoBehaviour {
	public float CDTime = 3.1f;
	public int CDStep = 100;
	public UISprite spCD;

	TweenScale LebelOneScaleUp;
	TweenScale LebelOneScaleDown;
	TweenScale LebelTwoScaleUp;
	TweenScale LebelTwoScaleDown;
	TweenScale LebelThreeScaleUp;
	TweenScale LebelThreeScaleDown;
	float result = 0;

	void Awake()
	{
		UILabel labelTemp = null;
		TweenScale[] TweenTemp = null;
		labelTemp = UIUtil.GetChildByName<UILabel>(base.gameObject, "Label1");
		labelTemp.gameObject.SetActive(false);
		labelTemp = UIUtil.GetChildByName<UILabel>(base.gameObject, "Label2");
		labelTemp.gameObject.SetActive(false);
		labelTemp = UIUtil.GetChildByName<UILabel>(base.gameObject, "Label3");
		labelTemp.gameObject.SetActive(false);
	}

	void Start () {

	}

	void Update () {
		// Drains at 1/CDTime per second. With CDTime 3.1, about 0.32 of the fill goes each second,
		// so it empties near the recycle time.
		spCD.fillAmount -= (1 / CDTime) * Time.deltaTime;//测试代码
		result += Time.deltaTime;
		if (result > CDTime)
		{
			// The timer resets before recycling, so a reused object counts from zero.
			result = 0;
			Pool.Recycle(gameObject);
		}
	}

	private void UpdateCDValue()//替代CD表现的代码，没有测试
	{
		// Each call removes 1/CDStep; with CDStep 100, a full sprite empties after 100 calls.
		spCD.fillAmount -= 1f / CDStep;
	}
}
