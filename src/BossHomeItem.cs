/*
 * Shows one boss-home entry. SetInfo copies a CfgBossHome into the name, level, cost-item icon,
 * held count and background, then calls OnEnable so the entry's colouring matches the player's
 * level and inner level. Unity also runs OnEnable whenever the object is re-activated, which
 * repeats the level check and refreshes the held count. minLevel, innerLevel and homeInfo are the
 * state the two methods share. A click passes the stored index back to the owning BossHome2.
 */
using Config;
using PrireLin.Managers;
using UnityEngine;

/// <summary>
/// 灵兽家园 单个Boss选择
/// </summary>
public class BossHomeItem : MonoBehaviour
{
    /// <summary>
    /// Resources folder prefix. The background is loaded from this prefix plus the config's icon
    /// name, so icon "boss1" loads "UI/Texture/BossHome/boss1".
    /// </summary>
    public const string bgLocation = "UI/Texture/BossHome/";
    public UILabel nameLabel;
    public UILabel level;
    public UISprite costItem;
    public UISprite frameSprite;
    public GameObject itemEffect;
    public UILabel costCount;
    public UITexture background;
    public UILabel mBossCount;

    /// <summary>
    /// Owning panel that receives this entry's clicks.
    /// </summary>
    public BossHome2 bossHome;

    /// <summary>
    /// Position of this entry, set from outside and passed back to the owner on click.
    /// </summary>
    public int index;

    public int minLevel;
    public int innerLevel;
    public int costID;
    public int minNum;

    public CfgBossHome homeInfo;

    public string normalTex;
    public void SetInfo(CfgBossHome info)
    {
        homeInfo = info;
        // Only the text before the first comma of the config name is shown. The inner-level and
        // level parts are added only when they are positive, so name "A,B" with innerLevel 0 and
        // level 50 gives "A  Lv50".
        string[] nameTemp = homeInfo.name.Split(new char[] { ',' });
        nameLabel.text = nameTemp[0] + "  " + (info.innerLevel > 0 ? (info.innerLevel + "转 ") : string.Empty) + (info.level > 0 ? ("Lv" + info.level) : string.Empty);

        // Cached so that OnEnable can repeat the lock check on later activations.
        minLevel = info.level;
        innerLevel = info.innerLevel;
        Goodscfg good = ItemManager.instance.GetGoodsCfg(info.cost.type);
        // The frame sprite follows the cost item's colour grade, and the effect object is shown
        // only for "orange_frame".
        string sprite = InvGameItem.GetColorSprite(good);

        frameSprite.spriteName = sprite;
        if (sprite == "orange_frame")
        {
            itemEffect.SetActive(true);
        }
        else
        {
            itemEffect.SetActive(false);
        }

        AniResManager.instance.SetItemIcon(costItem, good.icon);
        // Kept in a field because OnEnable reloads the background from it.
        normalTex = info.icon;
        int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(good.id);
        if (ownCount >= homeInfo.cost.num)
        {
            costCount.text = "X" + homeInfo.cost.num + "（已有" + ownCount + "个）";
        }
        else
        {
            costCount.text = "X" + homeInfo.cost.num + "（已有" + ownCount + "个）";
        }

        // The entry is locked if either the level or the inner level is below the requirement. A
        // shortfall in one of them is enough.
        if (PlayerManager.me.lv < minLevel || PlayerManager.me.inner_lv < innerLevel)
        {
            GetComponent<ChangeColor>().Gray();
            
            Texture tex = Resources.Load(bgLocation + normalTex) as Texture;
            background.mainTexture = tex;
        }
        else
        {
            GetComponent<ChangeColor>().DefColor();
            
            Texture tex = Resources.Load(bgLocation + normalTex) as Texture;
            background.mainTexture = tex;
        }
        // Called directly because Unity runs OnEnable only on activation, and the object may
        // already be active when SetInfo is called.
        OnEnable();
    }

    void OnEnable()
    {
        // On the unlocked path homeInfo.cost is read, so by then homeInfo must have been set by
        // SetInfo.
        if (PlayerManager.me.lv < minLevel || PlayerManager.me.inner_lv < innerLevel)
        {
            GetComponent<ChangeColor>().Gray();
            GetComponent<ButtonColor>().SetColor();
        }
        else
        {
            GetComponent<ChangeColor>().DefColor();
            GetComponent<ButtonColor>().ResetColor();
            // A cost type of 0 skips the count and background refresh.
            if (homeInfo.cost.type != 0)
            {
                Goodscfg good = ItemManager.instance.GetGoodsCfg(homeInfo.cost.type);
                int ownCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(good.id);
                if (ownCount >= homeInfo.cost.num)
                {
                    costCount.text = "X" + homeInfo.cost.num + "（已有" + ownCount + "个）";
                }
                else
                {
                    costCount.text = "X" + homeInfo.cost.num + "（已有" + ownCount + "个）";
                }
                Texture tex = Resources.Load(bgLocation + normalTex) as Texture;
                background.mainTexture = tex;
            }
        }
    }

    public void SetBossCount(int count)
    {
        // The count is shown after a multiplication sign, so 3 shows as "×3".
        mBossCount.text = "×" + count.ToString();
    }


    public void OnClick()
    {
        // Opens the owner's transport panel for this entry's index.
        bossHome.ShowTransPanel(index);

    }
}
