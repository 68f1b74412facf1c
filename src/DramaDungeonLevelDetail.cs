/*
 * Holds UI references for one dungeon level detail and an integer data property. Setting the
 * property stores the value and then calls _UpdateContent.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class DramaDungeonLevelDetail : MonoBehaviour {
    public UITexture imgDungeonIcon;

    public UILabel txtExtRewardPer;

    public UISprite imgPassed;
    public UILabel txtModeName;
    public UILabel txtComplateTimes;

    public GameObject goNotOpened;

    //用于显示的数据
    private int _data;

    public int data
    {
        get
        {
            return _data;
        }
        // Every assignment calls _UpdateContent, even when the value is unchanged.
        set 
        {
            _data = value;
            _UpdateContent();
        }
    }


    void _UpdateContent()
	{

	}

    void EnterScene(GameObject go)
    {
        
    }

    void OnClick()
    {
        
    }
}
