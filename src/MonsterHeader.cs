/*
 * Builds and keeps up a monster's overhead display: a name label, an HP slider made on demand and,
 * for heroic or boss monsters with honor drops, an honor count view. InitHeader stores the
 * PlayerVO and looks up the monster config, then shows the name and HP; later UpdateBlood calls
 * decide whether the bar is visible, and refresh the name while a bar exists. The IsSuperMonster
 * flag keeps the bar and colored name up for bosses and heroics whether or not they are targeted.
 * At zero HP the bar is hidden after a short delay, which also resets the header and recycles its
 * pooled views.
 */
using UnityEngine;

public class MonsterHeader : MonoBehaviour,IAvatarHeader
{
    private UILabel TxtPlayerName = null;
    private UISlider BarHP = null;
    private MonsterHonorView monsterHonorView;
    private Config.MonData monsterData;
    private PlayerVO playerVO = null;
    private bool IsSuperMonster;

    public void InitHeader(PlayerVO data)
    {
        this.playerVO = data;
        // The super flag and honor view below depend on this lookup, so both are skipped when it
        // returns null.
        monsterData = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(data.ConfigID);
        // These run before IsSuperMonster is set below, so on this first pass a boss is handled
        // like a normal monster.
        UpdatePlayerName(string.Empty);
        UpdateBlood();

        if (monsterData != null)
        {
            if (monsterData.type == ProtoTypeMonsterAttributeType.ProtoTypeMonsterAttributeTypeHEROIC || monsterData.type == ProtoTypeMonsterAttributeType.ProtoTypeMonsterAttributeTypeBOSS)
            {
                IsSuperMonster = true;
                if (monsterData.commonDropHonor != null && monsterData.commonDropHonor.Count > 0)
                {
                    // The honor view is reused across inits and only recycled by ResetHeader.
                    if (monsterHonorView == null)
                    {
                        monsterHonorView = PlayerViewFactory.CreateHonorMonsterInfo(this.transform);
                    }
                    monsterHonorView.HonorView.SetActive(true);
                    // Only the first entry of the honor drop list is shown.
                    monsterHonorView.TxtHonorCount.text = monsterData.commonDropHonor[0].value.ToString();
                }
            }
        }
    }
    public void setPosition(Vector3 position)
    {
        gameObject.transform.localPosition = position;
    }


    public void UpdatePlayerName(string suffix)
    {   
        UILabel name = GetPlayerNameLabel();
        // Text is written only for super monsters, the targeted monster or a damaged one; for
        // example curHP 50 of maxHP 100 qualifies, while full HP or zero HP does not.
        if (IsSuperMonster || this.playerVO.playerView.IsShowTargetEffect == true || (playerVO.curHP > 0 && playerVO.curHP < playerVO.maxHP))
        {
            string text = string.Empty;
            // Bosses and heroics get a color-string prefix before the nickname; other types show
            // it plain.
            if (monsterData.type == ProtoTypeMonsterAttributeType.ProtoTypeMonsterAttributeTypeBOSS)
            {           
                text = ColorConst.colorString04 + playerVO.nickName;
            }
            else if (monsterData.type == ProtoTypeMonsterAttributeType.ProtoTypeMonsterAttributeTypeHEROIC)
            {              
                text = ColorConst.colorString03 + playerVO.nickName;
            }
            else
            {
                text = playerVO.nickName;
            }
            SetPlayerName(text);

            // While a bar exists the label ends at local (0, previous y, 0), so it keeps its
            // height and lines up horizontally with the bar.
            if (BarHP != null)
            {
                float Offderry = name.transform.localPosition.y;
                name.transform.position = BarHP.backgroundWidget.gameObject.transform.position;
                name.transform.localPosition = new Vector3(0, Offderry, 0);
            }
        }
        // The label is activated even when no text was written above, so it can be present but
        // empty.
        name.gameObject.SetActive(true);
    }


    public void UpdateBlood(bool force = false)
    {
        // Force, targeting or super status shows the bar; otherwise it is only deactivated, not
        // recycled.
        if (force == true || this.playerVO.playerView.IsShowTargetEffect == true || IsSuperMonster)
        {
            if (playerVO.curHP <= 0)
            {
                if ((this.BarHP != null) && this.BarHP.gameObject.activeInHierarchy == true)
                {
                    // Hiding is delayed 0.3 seconds and only when a bar is visible; hiddleHpBar
                    // returns early if the bar is already gone.
                    base.Invoke("hiddleHpBar", 0.3f);
                }
            }
            else
            {
                ShowHPBar(true);
            }
        }
        else
        {
            ShowHPBar(false);
        }

        if (BarHP != null)
        {
            UpdatePlayerName("");
        }

        if ((BarHP != null) && this.BarHP.gameObject.activeInHierarchy == true)
        {
            // Fill is curHP over maxHP, for example 30 of 120 gives 0.25.
            this.BarHP.value = (playerVO.curHP * 1.0f / playerVO.maxHP * 1.0f);
        }
    }

    private void hiddleHpBar()
    {
        if (BarHP == null)
        {
            return;
        }
        BarHP.gameObject.SetActive(false);
        // A full value is restored before the slider goes back to the pool.
        BarHP.value = 1;
        PoolRecycle(BarHP);
        BarHP = null;
        // Also clears the super flag and recycles the name label and honor view.
        ResetHeader();
    }
    private void ShowHPBar(bool isShow)
    {       
        if (BarHP == null)
        {
            if (isShow)
            {
                CreatePlayerHPBar();
            }
        }     

        // Toggles only when the state differs; hiding with no bar creates nothing.
        if (BarHP != null && BarHP.gameObject.activeInHierarchy != isShow)
        {
            BarHP.gameObject.SetActive(isShow);
        }
    }
  
    private void CreatePlayerHPBar()
    {
        BarHP = PlayerViewFactory.CreatePlayerHPBar(this.transform);
    }
    public void UpdateTitleHeader()
    {
    }

    /// <summary>
    /// 重置
    /// </summary>
    public  void ResetHeader()
    {
        IsSuperMonster = false;
        // A null name recycles the label with the delete flag set, see SetPlayerName.
        SetPlayerName(null);
        PoolRecycle(monsterHonorView);
        monsterHonorView = null;

    }

    public void SetColor(Color color)
    {
        // Black is treated as no change, leaving label and bar colors as they are.
        if (color != Color.black)
        {
            // Probing with false avoids creating a label just to color it.
            if (GetPlayerNameLabel(false) != null)
            {
                GetPlayerNameLabel().color = color;
            }
            if (BarHP != null)
            {
                BarHP.foregroundWidget.color = color;
                BarHP.backgroundWidget.color = color;
            }
        }
    }

    public void UpdateKingPK()
    {
    }


    #region

    /// <summary>
    /// Recycles the GameObject behind a component or GameObject, renaming it first when a name is
    /// given; null or any other object type is ignored.
    /// </summary>
    private void PoolRecycle(UnityEngine.Object mono, string name = null, bool isDelete = false)
    {
        Transform t = null;
        if (mono == null)
        {
            return;
        }
        else if (mono is MonoBehaviour)
        {
            t = (mono as MonoBehaviour).transform;
        }
        else if (mono is GameObject)
        {
            t = (mono as GameObject).transform;
        }
        if (t == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(name))
        {
            t.name = name;
        }
        Pool.Recycle(t.gameObject,isDelete);
       }


    private void SetPlayerName(string name)
    {      
        // An empty or null name removes the label instead of keeping a blank one; the next
        // non-empty name builds a new label.
        if (string.IsNullOrEmpty(name))
        {
            if (GetPlayerNameLabel(false) == null)
            {
                return;
            }
            GetPlayerNameLabel().text = string.Empty;                    
            PoolRecycle(GetPlayerNameLabel(), null, true);
            TxtPlayerName = null;
        }
        else
        {
            GetPlayerNameLabel().text = name;
        }
    }

    /// <summary>
    /// With isAutoCrate false this only reports the current label and may return null.
    /// </summary>
    private UILabel GetPlayerNameLabel(bool isAutoCrate = true)
    { 
        if (TxtPlayerName == null) 
        {
            if (isAutoCrate)
            {
                TxtPlayerName = PlayerViewFactory.CreatePlayerName(transform);         
                TxtPlayerName.text = string.Empty;
            }
        }
        return TxtPlayerName;
    }
    #endregion
}
