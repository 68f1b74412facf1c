/*
 * Shows the guild war result panel: a win or loss banner, a ranked list of players and the local
 * player's own row, then closes itself after 5 seconds. OpenUI shows the panel prefab and passes
 * the response to SetGuildWarResultResp, which rebuilds the list and starts the countdown. Awake
 * looks up the child widgets by the names given and disables the component, so Update's countdown
 * runs only after data has been set. The background's close hook and the countdown both end in
 * OnClose.
 */
using UnityEngine;
using NetProtocol;

public class GuildWarResultRankView : MonoBehaviour
{
    NetProtocol.GuildWarResultResp mData;

    UIGrid mScriptGrid;
    UIScrollView mScrollView;

    UISprite mSpriteSuccess;
    UISprite mSpriteFaild;
    UITexture mTextureBg;

    GameObject mMemberItem;
    GameObject mMeItem;

    UILabel mLabelResult;

    /// <summary>
    /// Seconds left before the panel closes itself; reset to 5 each time data is set.
    /// </summary>
    float mDelayTime = 5.0f;

    #region 打开界面

    public static void OpenUI(NetProtocol.GuildWarResultResp data)
    {
        GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildResultPanel", true, string.Empty, 0, null, 100, false);
        GuildWarResultRankView view = go.GetComponent<GuildWarResultRankView>();
        view.SetGuildWarResultResp(data);
    }
    #endregion

    public void SetGuildWarResultResp(NetProtocol.GuildWarResultResp data)
    {
        mData = data;
        if (mData == null)
        {
            JZLog.LogError("Server data error , rank data list is null !!!",string.Empty);
            return;
        }
        // A result of 0 is shown as a win; any other value shows the loss banner over a black
        // background.
        bool isSuccess = mData.result == 0;
        mSpriteFaild.gameObject.SetActive(!isSuccess);
        mSpriteSuccess.gameObject.SetActive(isSuccess);
        mTextureBg.color = !isSuccess ? Color.black : Color.white;
        // Clears rows from a previous call but keeps the template row. Unity's Destroy takes
        // effect at the end of the frame, so childCount is unchanged while this loop runs.
        for (int i = 0; i < mScriptGrid.transform.childCount; i++)
        {
            GameObject go = mScriptGrid.transform.GetChild(i).gameObject;
            if (go != mMemberItem)
                Destroy(go);
        }
        if (mData.ranks != null)
        {
            // The template is switched on while rows are cloned, so each copy starts active, and
            // it is hidden again afterwards. The own-player row stays hidden unless some entry's
            // player_id equals the local player's id.
            mMemberItem.gameObject.SetActive(true);
            mMeItem.gameObject.SetActive(false);
            for (int i = 0; i < mData.ranks.Length; ++i)
            {
                AddOneMemberToRank(mData.ranks[i]);
                if (mData.ranks[i].player_id == PlayerManager.me.id)
                {
                    mMeItem.gameObject.SetActive(true);
                    SetInfo(mData.ranks[i], mMeItem);
                }
            }
            mMemberItem.gameObject.SetActive(false);
        }
        mScriptGrid.Reposition();
        mScrollView.ResetPosition();
        if (isSuccess)
        {
            mLabelResult.text = "恭喜你们获得本次领地战胜利，准备迎接属于你们的\"天降宝箱\"活动吧";
            mLabelResult.color = ColorConst.color5;
        }
        else
        {
            mLabelResult.text = "很遗憾你们在此次领地争夺战中落败，5秒后自动传送出场景。请不要灰心，请再接再厉！";
            mLabelResult.color = ColorConst.colorF;
        }
        mDelayTime = 5.0f;
        this.enabled = true;
    }

    void Awake()
    {
        NGUITools.AdjustDepth(gameObject, 110);
        mScriptGrid = UIUtil.FindFromChild<UIGrid>(gameObject, "MemberGroup");
        mScrollView = UIUtil.FindFromChild<UIScrollView>(gameObject, "MemberGroup");
        mTextureBg = UIUtil.FindFromChild<UITexture>(gameObject, "Sprite/TextureBg");
        mSpriteFaild = UIUtil.FindFromChild<UISprite>(gameObject, "Sprite/SpriteFaild");
        mSpriteSuccess = UIUtil.FindFromChild<UISprite>(gameObject, "Sprite/SpriteSuccess");

        mLabelResult = UIUtil.FindFromChild<UILabel>(gameObject, "LabelResult");

        mMemberItem = UIUtil.FindFromChild<GameObject>(mScriptGrid.gameObject, "MemberInfoItem");

        mMeItem = UIUtil.FindFromChild<GameObject>(gameObject, "MeInfoItem");

        mScriptGrid.sorting = UIGrid.Sorting.Custom;
        mScriptGrid.onCustomSort = OnGuildSort;
        this.enabled = false;
    }

    void Start()
    {
        PanelBG panalBack = gameObject.GetComponentInChildren<PanelBG>();
        if (panalBack != null) panalBack.OnClose = OnClose;
    }

    /// <summary>
    /// Counts down by frame time once enabled and closes the panel when the time runs out.
    /// </summary>
    void Update()
    {
        if (mDelayTime > 0)
        {
            mDelayTime -= Time.deltaTime;
            return;
        }
        OnClose();
    }

    void OnClose()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/GuildResultPanel", true);
    }

    void AddOneMemberToRank(GuildWarResultPlayer data)
    {
        GameObject go = Instantiate(mMemberItem);
        go.transform.parent = mScriptGrid.transform;
        go.transform.localPosition = mMemberItem.transform.localPosition;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        SetInfo(data, go);
    }

    /// <summary>
    /// Orders grid rows by their names read as integers, which SetInfo sets to the rank. So "3"
    /// sorts before "12", where plain string order would not. A name that fails to parse counts as
    /// 0.
    /// </summary>
    int OnGuildSort(Transform a, Transform b)
    {
        int orderA = 0;
        int orderB = 0;
        int.TryParse(a.name, out orderA);
        int.TryParse(b.name, out orderB);
        return orderA - orderB;
    }

    void SetInfo(NetProtocol.GuildWarResultPlayer data, GameObject prefab)
    {
        UILabel guildRankIndex = UIUtil.FindFromChild<UILabel>(prefab, "Label01");
        UILabel label02 = UIUtil.FindFromChild<UILabel>(prefab, "Label02");
        UILabel label03 = UIUtil.FindFromChild<UILabel>(prefab, "Label03");
        UILabel label04 = UIUtil.FindFromChild<UILabel>(prefab, "Label04");
        UILabel label05 = UIUtil.FindFromChild<UILabel>(prefab, "Label05");
        UILabel label06 = UIUtil.FindFromChild<UILabel>(prefab, "Label06");
        UISprite sprite = UIUtil.FindFromChild<UISprite>(prefab, "SpriteRank");

        int rank = data.rank;

        // Ranks 1 to 3 show a medal sprite and blank the number label; other ranks hide the sprite
        // and show the number instead.
        switch (rank)
        {
            case 1:
                guildRankIndex.text = string.Empty;
                sprite.spriteName = "JJ_1st";
                break;
            case 2:
                guildRankIndex.text = string.Empty;
                sprite.spriteName = "JJ_2nd";
                break;
            case 3:
                guildRankIndex.text = string.Empty;
                sprite.spriteName = "JJ_3rd";
                break;
            default:
                sprite.gameObject.SetActive(false);
                guildRankIndex.text = rank.ToString();
                break;
        }

        // OnGuildSort relies on each row being named after its rank to order the grid.
        prefab.name = rank.ToString();
        label02.text = data.name;
        label03.text = data.damage.ToString();
        label04.text = data.kill.ToString();
        label05.text = data.assist.ToString();
        label06.text = data.death.ToString();
    }
}
