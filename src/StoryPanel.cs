/*
 * Runs a scripted dialogue: entries from the MyTestData asset are followed by nextKey, each either
 * shown as a speech bubble or handed to the BaseStep whose keyName matches its curKey. ClickNext
 * advances the chain and is called again whenever SCENE_PREPARED fires. Start must run before
 * ClickNext, since it loads the data and caches the joystick that setSaid and ShowJoy toggle.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryPanel :MonoBehaviour
{
	public List<BaseStep> nAllSteps= new List<BaseStep>();
	public UILabel nLab;
	public UISprite nRole;

	public UISprite nMyHeadSpr;
	public UISprite nCareeSpr;

	public UILabel nScenLab;
	public PlotSaid nLeftSaid;
	public PlotSaid nRightSaid;
	public GameObject nClickNext;

	MyTestData mMyTestData;
	MyData mCurMyData;
	GameObject mJoy;

	public MyData getMyData()
	{
		return mCurMyData;
	}

	public void ShowJoy(bool isShow)
	{
		mJoy.SetActive(isShow);
	}

	BaseStep getStep(string name)
	{
		for( int i=0;i<nAllSteps.Count;i++ )
		{
			if( nAllSteps[i].keyName == name )
			{
				return nAllSteps[i];
			}
		}
		return null;
	}

	void Start () 
	{
		mMyTestData = MyAssetData.LoadAssetData<MyTestData>("MyTestData");

		GameObject gom = GameObject.Find("PlayerJoyStick");
		EasyJoystick ej = gom.GetComponent<EasyJoystick>();
		ManagerTemplate<UIManager>.instance.JoyStick = ej;
		mJoy = ej.gameObject.transform.parent.gameObject;
		SetMyInfo(PlayerManager.me.career, PlayerManager.me.sex);
		nScenLab.text = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneName;

		nLeftSaid.gameObject.SetActive(false);
		nRightSaid.gameObject.SetActive(false);
		PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "SCENE_PREPARED", OnSeneEntered, false, false);


	}

	/// <summary>
	/// Removes the SCENE_PREPARED listener; OnDestroy calls it.
	/// </summary>
	void Dispose()
	{
		PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "SCENE_PREPARED", OnSeneEntered);
	}

	void OnDestroy()
	{
		Dispose();
	}

	void OnSeneEntered( params object[] args)
	{
		ClickNext();
	}

	public void SetMyInfo(int career, int sex)
	{
		// Career 2, sex 1 gives HEAD_21 and CAREER_2.
		nMyHeadSpr.spriteName = "HEAD_"+career+sex.ToString();
		nCareeSpr.spriteName ="CAREER_"+career;
	}

	public void Clear()
	{
		nRightSaid.gameObject.SetActive(false);
		nLeftSaid.gameObject.SetActive(false);
		nClickNext.SetActive(false);
	}

	public void ClickNext()
	{
		// Bubbles are hidden first, so when the chain ends they stay hidden.
		Clear();
		if( mCurMyData == null )
		{
			// With no current entry the chain starts at the key "start"; if that is missing
			// nothing is shown.
			setSaid( mMyTestData.getMyData("start") );
		}else
		{
			MyData md = mMyTestData.getMyData(mCurMyData.nextKey);
			if( md == null )
			{
				return;
			}
			// The new entry becomes current before dispatch, so a step can read it through
			// getMyData.
			mCurMyData = md;
			if( md.dataType =="said" )
			{
				setSaid( md );
			}else if( md.dataType =="step" )
			{
				GotoStep( md );
			}else if( md.dataType =="other" )
			{
				PlayOther( md );
			}
			
		}
	} 
	public bool PlayOther( MyData md)
	{
		return false;
	}

	public bool GotoStep( MyData md)
	{
		// Steps are matched by the entry's curKey; with no match nothing plays.
		BaseStep mb = getStep( md.curKey);
		if( mb ==null )
		{
			return false;
		}
		mb.gameObject.SetActive(true);
		mb.Play(this);

		return true;
	}

	public bool setSaid( MyData md)
	{
		if( md ==null )
		{
			return false;
		}
		mCurMyData = md;

		nClickNext.SetActive(true);
		// The joystick is hidden while a line is on screen; StepGoStatue shows it again.
		mJoy.SetActive(false);
		if( mCurMyData.dir==0 )
		{
			nLeftSaid.gameObject.SetActive(true);
			nRightSaid.gameObject.SetActive(false);
			// Only left bubbles replace #Role with the player's nickname.
			nLeftSaid.setInfo( mCurMyData.nRoleName.Replace("#Role", PlayerManager.me.nick_name), mCurMyData.saidLab,mCurMyData.nRoleIcon);
		}else
		{
			nLeftSaid.gameObject.SetActive(false);
			nRightSaid.gameObject.SetActive(true);
			nRightSaid.setInfo(mCurMyData.nRoleName, mCurMyData.saidLab,mCurMyData.nRoleIcon);
		}
		return true;
	}
}
