/*
 * Displays the player's attributes in three containers: base stats always, and either the fight or
 * the element container, chosen by a toggle that a horizontal drag on the scroll view flips. While
 * the view is enabled it listens for the ROLE_PROPERTY event on PlayerManager. Each event
 * schedules a delayed refresh that turns PlayerManager.me into key/value pairs and adds them to
 * the containers. Switching panels plays a position tween on the container just shown and keeps
 * the toggle disabled until the tween reports back, except on the first switch after each enable.
 * A second path builds compare rows for two players, marking each stat as higher, lower or equal
 * and giving the difference.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;
using Config;

public class RolePropertyView : UIViewBase
{
	/// <summary>
	/// Filled with base stats on each refresh and with compare rows; the toggle never hides it.
	/// </summary>
	public PropertyContainer pc_base;
	public PropertyContainer pc_fight;
	public PropertyContainer pc_element;

	/// <summary>
	/// True shows pc_element and hides pc_fight; false does the reverse. It is disabled while a
	/// tween runs and while the view is disabled.
	/// </summary>
	public UIToggle elementToggle;
	public UIScrollView scrollView;
	/// <summary>
	/// Static, so every instance shares it. It holds the direction of the last drag and is cleared
	/// on each toggle change.
	/// </summary>
	public static bool isLeftToRight;

	/// <summary>
	/// Set on each enable so that the next toggle change only swaps panels, without a tween.
	/// </summary>
	private bool mIsIgnoreFirstEffect;

	private void Start()
	{
		// Wired once in Start, while the ROLE_PROPERTY listener is added and removed on each
		// enable and disable.
		scrollView.onDragFinished_St = Draged;
		EventDelegate.Add (elementToggle.onChange,ShowOrHideElementView);
	}

	void OnEnable()
	{
		// Subscribes for the time the view is enabled, then refreshes once straight away; the
		// refresh itself is delayed, as UpdateMeProperty shows.
		EventManager.instance.AddEventListener (PlayerManager.instance, "ROLE_PROPERTY", UpdateMeProperty);
		UpdateMeProperty ();
		// Set after the refresh so that the next ShowOrHideElementView skips its tween.
		// Re-enabling the toggle undoes OnDisable.
		mIsIgnoreFirstEffect = true;
		elementToggle.enabled = true;
	}

	void OnDisable()
	{
		EventManager.instance.RemoveEventListener (PlayerManager.instance, "ROLE_PROPERTY", UpdateMeProperty);
		elementToggle.enabled = false;
	}

	/// <summary>
	/// m is the drag amount reported when a drag finishes. A magnitude of 0.00015 or less counts as
	/// no swipe and leaves the toggle alone. Example: m = 0.0003 flips the toggle and sets
	/// isLeftToRight to true; m = -0.0003 flips it and sets it to false.
	/// </summary>
	void Draged(float m)
	{
		if(Math.Abs(m) > 0.00015)
		{
			elementToggle.value = !elementToggle.value;
			// Assigned after the flip because the toggle's change handler clears isLeftToRight. m
			// * 10000 > 0 is true exactly when m is positive.
			isLeftToRight = m * 10000 > 0;
		}
		// The scroll view snaps back to its origin after every drag, so its content never stays
		// scrolled.
		scrollView.transform.localPosition = Vector3.zero;
		scrollView.panel.clipOffset = Vector2.zero;
	}

	void ShowOrHideElementView()
	{
		// Cleared here. Draged sets it again after its flip, so only switches made by a drag carry
		// a direction.
		isLeftToRight = false;
		var v = elementToggle.value;
		pc_fight.gameObject.SetActive(!v);
		pc_element.gameObject.SetActive(v);
		// Panels are swapped before this check, so the first change after enable still shows the
		// right panel, just without animation.
		if (mIsIgnoreFirstEffect) {
			mIsIgnoreFirstEffect = false;
			return;
		}
		// The toggle stays disabled until TweenPositionEffectFinish runs, which blocks further
		// switches during the tween. activeInHierarchy picks the container that was just
		// activated.
		elementToggle.enabled = false;
		if (pc_fight.gameObject.activeInHierarchy) {
			pc_fight.TweenPositionEffect (TweenPositionEffectFinish);
		} else {
			pc_element.TweenPositionEffect(TweenPositionEffectFinish);
		}

	}

	void TweenPositionEffectFinish ()
	{
		elementToggle.enabled = true;
	}

	/// <summary>
	/// The event arguments are ignored. The refresh reads PlayerManager.me when the delayed
	/// callback runs, not when the event fired, with a delay argument of 5 passed to
	/// DelayCallManager.
	/// </summary>
	void UpdateMeProperty (params object[] args)
	{
        DelayCallManager.Instance().AddDelay((msgArg) =>
            {
                UpdateProperty_Dynamic(PlayerManager.me);
            }, null, 5);
	}


	public void UpdateProperty_Dynamic (NetProtocol.PlayerAllInfo data)
	{
		// Null data does nothing. Every group is formatted even when its container is missing; the
		// Unity object check only skips the AddProperty calls for containers that are unassigned
		// or destroyed.
		if (data != null) {
			var list = FormatBaseProperty (data);
			propertypair pp;
			foreach(var one in list)
			{
				pp = one;
				if(pc_base)
				{
					pc_base.AddProperty(pp.key,pp.value);
				}
			}
			var list_elementt = FormatElementProperty (data);
			foreach(var one in list_elementt)
			{
				pp = one;
				if(pc_element)
				{
					pc_element.AddProperty(pp.key,pp.value);
				}
			}
			var list_battle = FormatFightProperty (data);
			foreach(var one in list_battle)
			{
				pp = one;
				if(pc_fight)
				{
					pc_fight.AddProperty(pp.key,pp.value);
				}
			}
		}
	}
	private List<propertypair> FormatElementProperty(NetProtocol.PlayerAllInfo data)
	{
		// Builds eight pairs, attack then resist, for light, ice, fire and thunder, with labels
		// from OTManager. A new propertypair is made for each row because the type is a class:
		// reusing one instance would leave every list entry pointing at the last values.
		List<propertypair> pplist = new List<propertypair> ();
		propertypair pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_light_attack");
		pp.value = data.light_attack.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_light_resist");
		pp.value = data.light_resist.ToString ();
		pplist.Add (pp);

		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_ice_attack");
		pp.value = data.ice_attack.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_ice_resist");
		pp.value = data.ice_resist.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_fire_attack");
		pp.value = data.fire_attack.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_fire_resist");
		pp.value = data.fire_resist.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_thunder_attack");
		pp.value = data.thunder_attack.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_thunder_resist");
		pp.value = data.thunder_resist.ToString ();
		pplist.Add (pp);

		return pplist;
	}
	/// <summary>
	/// 格式化属性显示
	/// </summary>
	/// <returns>The property.</returns>
	/// <param name="data">Data.</param>
	private List<propertypair> FormatBaseProperty(NetProtocol.PlayerAllInfo data)
	{
		// Ten rows: hp limit, pk value, career attack, luck, armor, magic resist, critical,
		// critical resist, hit and dodge.
		List<propertypair> pplist = new List<propertypair> ();
		propertypair pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_hplim");
		pp.value = data.hp_lim.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_element_pk_value");
		pp.value = data.pk_value.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		// The attack row depends on career. Warriors show physical attack, while mages and taoists
		// both show magic_attack under different labels.
		switch (data.career) {
		case ConfigGroup.CAREER_WARRIOR:
			pp.key = OTManager.instance.GetOT("property_atk");
			pp.value = data.attack.ToString ();
			break;
		case ConfigGroup.CAREER_MAGE:
			pp.key =  OTManager.instance.GetOT("property_matk");
			pp.value = data.magic_attack.ToString ();
			break;
		case ConfigGroup.CAREER_TAOIST:
			pp.key  = OTManager.instance.GetOT("property_tatk");
			pp.value = data.magic_attack.ToString ();
			break;
		}
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_luckly_value");
		pp.value = data.luckly_value.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_def");
		pp.value = data.armor.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_mdef");
		pp.value = data.magic_resist.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_critical");
		pp.value = data.critical.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_critical_resist");
		pp.value = data.critical_resist.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_hit");
		pp.value = data.hit.ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_dodge");
		pp.value = data.dodge.ToString ();
		pplist.Add (pp);
		return pplist;
	}
	private List<propertypair> FormatFightProperty(NetProtocol.PlayerAllInfo data)
	{
		// Four percentage rows. Each value is the raw number with "%" appended, so 12 shows as
		// 12%.
		List<propertypair> pplist = new List<propertypair> ();
		propertypair pp;

		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_deepen");
		pp.value = data.deepen.ToString () + "%";
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_remission");
		pp.value = data.remission.ToString () + "%";
		pplist.Add (pp);



		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_element_deepen");
		pp.value = data.element_deepen.ToString () + "%";
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_element_remission");
		pp.value = data.element_remission.ToString () + "%";
		pplist.Add (pp);
		return pplist;
	}


//-----------tips  对比属性-------
	public void UpdatePlayerProperty_compare (NetProtocol.PlayerAllInfo data,NetProtocol.PlayerAllInfo cdata)
	{
		// Needs both players: data is the one shown and cdata the one it is measured against. Only
		// the base and fight containers get compare rows, and each value gets an NGUI color tag in
		// front.
		if (data != null && cdata != null) {
			var list = FormatBaseProperty_Compare (data,cdata);
			propertypair pp;
			foreach(var one in list)
			{
				pp = one;
				pc_base.AddCompareProperty(pp.key,"[fcfa41]"+pp.value,pp.compareResult,pp.comparevalue);
			}
			var list_battle = FormatFightProperty_Compare (data,cdata);
			foreach(var one in list_battle)
			{
				pp = one;
				pc_fight.AddCompareProperty(pp.key,"[fcfa41]"+pp.value,pp.compareResult,pp.comparevalue);
			}
		}
	}
	private List<propertypair> FormatBaseProperty_Compare(NetProtocol.PlayerAllInfo data,NetProtocol.PlayerAllInfo cdata)
	{
		// Job and level come first. The job row has no comparison, so it keeps compareResult 0 and
		// a null comparevalue. In the numeric rows, data is compared against cdata: with lv 30
		// against 35, CalCompareResult gives 1 and comparevalue is "5".
		List<propertypair> pplist = new List<propertypair> ();
		propertypair pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_job");
		pp.value =  OTManager.instance.GetOT("career"+data.career.ToString());
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_lv");
		pp.value = data.lv.ToString ();
		pp.compareResult = CalCompareResult (data.lv,cdata.lv);
		pp.comparevalue = Mathf.Abs (data.lv - cdata.lv).ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_hplim");
		// The text shows current/limit, but only the limits are compared; the mp row below works
		// the same way.
		pp.value = data.hp.ToString () + "/" + data.hp_lim.ToString ();
		pp.compareResult = CalCompareResult (data.hp_lim,cdata.hp_lim);
		pp.comparevalue = Mathf.Abs (data.hp_lim - cdata.hp_lim).ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_mplim");
		pp.value = data.mp.ToString () + "/" + data.mp_lim.ToString ();
		pp.compareResult = CalCompareResult (data.mp_lim,cdata.mp_lim);
		pp.comparevalue = Mathf.Abs (data.mp_lim - cdata.mp_lim).ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_run_speed");
		pp.value = data.run_speed.ToString ();
		pp.compareResult = CalCompareResult (data.run_speed,cdata.run_speed);
		pp.comparevalue = Mathf.Abs (data.run_speed - cdata.run_speed).ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_pk_value");
		pp.value = data.pk_value.ToString ();
		pp.compareResult = CalCompareResult (data.pk_value,cdata.pk_value);
		pp.comparevalue = Mathf.Abs (data.pk_value - cdata.pk_value).ToString ();
		pplist.Add (pp);

		pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_luckly_value");
		pp.value = data.luckly_value.ToString ();
		pp.compareResult = CalCompareResult (data.luckly_value,cdata.luckly_value);
		pp.comparevalue = Mathf.Abs (data.luckly_value - cdata.luckly_value).ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key =  OTManager.instance.GetOT("property_curse_value");
		pp.value = data.curse_value.ToString ();
		pp.compareResult = CalCompareResult (data.curse_value,cdata.curse_value);
		pp.comparevalue = Mathf.Abs (data.curse_value - cdata.curse_value).ToString ();
		pplist.Add (pp);
		return pplist;
	}
	private List<propertypair> FormatFightProperty_Compare(NetProtocol.PlayerAllInfo data,NetProtocol.PlayerAllInfo cdata)
	{
	
		// The career attack row carries no comparison; only hit and dodge are compared.
		List<propertypair> pplist = new List<propertypair> ();
		propertypair pp = new propertypair ();
		switch (data.career) {
		case ConfigGroup.CAREER_WARRIOR:
			pp.key = OTManager.instance.GetOT("property_atk");
			pp.value = data.attack.ToString ();
			break;
		case ConfigGroup.CAREER_MAGE:
			pp.key =  OTManager.instance.GetOT("property_matk");
			pp.value = data.magic_attack.ToString ();
			break;
		case ConfigGroup.CAREER_TAOIST:
			pp.key  = OTManager.instance.GetOT("property_tatk");
			pp.value = data.magic_attack.ToString ();
			break;
		}
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_hit");
		pp.value = data.hit.ToString();
		pp.compareResult = CalCompareResult (data.hit,cdata.hit);
		pp.comparevalue = Mathf.Abs (data.hit - cdata.hit).ToString ();
		pplist.Add (pp);
		pp = new propertypair ();
		pp.key = OTManager.instance.GetOT("property_dodge");
		pp.value = data.dodge.ToString ();
		pp.compareResult = CalCompareResult (data.dodge,cdata.dodge);
		pp.comparevalue = Mathf.Abs (data.dodge - cdata.dodge).ToString ();
		pplist.Add (pp);
		return pplist;
	}

	/// <summary>
	/// 计算对比结果
	/// </summary>
	/// <returns>The compare result.</returns>
	/// <param name="self">Self.</param>
	/// <param name="compare">Compare.</param>
	private int CalCompareResult(int self,int compare)
	{
		// Example: self 12 against compare 8 returns -1; self 8 against compare 12 returns 1.
		if (self > compare)
			return -1;
		else if (self < compare)
			return 1;
		return 0;
	}
	/// <summary>
	/// Row model shared by all the formatters. compareResult and comparevalue are set only by the
	/// compare formatters.
	/// </summary>
	private class propertypair {
		public string key;
		public string value;
		public int compareResult;//比较的结果  -1 高 1 低 0 等
		public string comparevalue;
	}

}
