/*
 * One tile in the card chapter grid. It shows a chapter's name, art, hint marker and progress in
 * collected combinations, and clicking it asks for that chapter's detail view through a
 * notification carrying ChapterId.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class CardChapterItem : MonoBehaviour
{

    public UISprite mask;
    public UISprite TitleSprite;
    public TextureAssetLoader ChapterTexture;
    public UILabel ChapterName;
    public UISprite ChapterState;
    public UISlider Slider;
    public UILabel AmountLabel;


    //章节id
    public int ChapterId;

    public int isOpen;
	// Use this for initialization
	void Awake () 
    {
        UIEventListener.Get(gameObject).onClick = OnClickCardItem;

	}


    

    void OnClickCardItem(GameObject go)
    {



        Facade.Instance.SendNotification("OPEN_CARD_CHAPTER_DETIAL_PABEL", ChapterId);
    }

    /// <summary>
    /// 设置卡牌数量
    /// </summary>
    /// <param name="max"></param>
    /// <param name="curCardAmount"></param>
    public void SetCardAmount(int max, int curCardAmount)
    {
        // The state sprite is set only when every combination in the chapter is activated and the
        // chapter has at least one.
        ChapterState.spriteName = max == curCardAmount && max != 0 ? "C_yjq" : string.Empty;
        if (max == 0)
        {
            
            Slider.value = 0;
        }
        else
        {
            // Example: 3 of 12 gives 0.25 and the label 3/12; a chapter with no combinations gives
            // 0 and 0/0.
            Slider.value = (float)curCardAmount / max;
        }
        
        AmountLabel.text = curCardAmount + "/" + max;
    }

    public void ShowChapter(Config.CfgPlayerCardChapter cfg)
    {
        //检测是否有可以激活的套牌

        GetComponent<UIButton>().hint.status = (int)UIHintStatusType.HST_NONE;

        // The hint marker is raised if any combination in the chapter that is not yet activated
        // can be activated; the loop stops at the first one found.
        if (CardManager.instance.CardCombinDic.ContainsKey(cfg.chapterId))
        {
            List<Config.CfgPlayerCardCombination> li = CardManager.instance.CardCombinDic[cfg.chapterId];
            foreach (var item in li)
            {
                if (CardManager.instance.combination_ids.Contains(item.combinationId))
                    continue;
                if (CardManager.instance.CanReallyActiveCombine(item))
                {
                    GetComponent<UIButton>().hint.status = (int)UIHintStatusType.HST_QUEST_FIN;
                    break;//无论能否激活套牌，只->一个->可激活->就ok
                }
            }
        }

        ChapterId = cfg.chapterId;

        ChapterName.text = cfg.chapterDesc.ToString();
        TitleSprite.spriteName = cfg.TitleResourceId;

        //设置图片

        ChapterTexture.SetAsset(cfg.resourceId.ToString());

        // Locked chapters (isOpen 0) cannot be clicked.
        gameObject.GetComponent<BoxCollider>().enabled = cfg.isOpen == 0 ? false : true;

        int max = 0;
        int curCardAmount = 0;

        if (CardManager.instance.CardCombinDic.ContainsKey(ChapterId))
        {
            max = CardManager.instance.CardCombinDic[ChapterId].Count;

        }

        curCardAmount = CardManager.instance.GetCombineListByChapterId(ChapterId).Count;

        SetCardAmount(max, curCardAmount);
        // Runs after SetCardAmount, so on a locked chapter this sprite replaces the completion
        // sprite and the mask covers the tile.
        ChapterState.spriteName = cfg.isOpen == 0 ? "C_jqqd" : ChapterState.spriteName;
        mask.gameObject.SetActive( cfg.isOpen == 0);
    }
}
