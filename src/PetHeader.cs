/*
 * Draws a pet's overhead HP bar and name label. InitHeader stores the PlayerVO and builds both at
 * once; each UpdateBlood makes the bar if it is missing, forces it visible, then sets its sprite
 * and fill. While the KingPK scene is active the name label is recycled instead of shown.
 * ResetHeader returns the bar and label to the pool so the header can be reused.
 */
using UnityEngine;

public class PetHeader : MonoBehaviour, IAvatarHeader
{
    private UILabel TxtPlayerName = null;
    private UISlider BarHP = null;
    private PlayerVO playerVO = null;

    public void InitHeader(PlayerVO data)
    {
        this.playerVO = data;
        UpdateBlood();
        UpdatePlayerName("");
    }
    public void setPosition(Vector3 position)
    {
        gameObject.transform.localPosition = position;
    }
    public void UpdateBlood(bool force = false)
    {
        // Creation happens once; unlike monsters, the bar is shown on every call whatever force
        // says.
        CreatePlayerHPBar();
     
        if (BarHP != null && BarHP.gameObject.activeInHierarchy == false)
        {
            this.BarHP.gameObject.SetActive(true);
        }

        // The foreground is taken as a UISprite and its sprite is set again on every update.
        UISprite spHP = BarHP.foregroundWidget as UISprite;
        spHP.spriteName = "ZJ_xiao_jdt";
       
             
        // Fill is curHP over maxHP, for example 45 of 60 gives 0.75.
        this.BarHP.value = (playerVO.curHP * 1.0f / playerVO.maxHP * 1.0f);
    }
  
    private void CreatePlayerHPBar()
    {
        if (this.BarHP != null)
            return;
        BarHP = PlayerViewFactory.CreatePlayerHPBar(this.transform);
    }
    public void UpdatePlayerName(string suffix)
    {
        // Outside KingPK the nickname is written; inside it, the null name removes the label
        // entirely.
        if (!MapSceneManager.IsInKingPKScene)
        {
            SetPlayerName(playerVO.nickName);
        }
        else
        {
            SetPlayerName(null);
        }
    }

    public void UpdateTitleHeader()
    {
    }
    public void ResetHeader()
    {
        // PoolRecycle ignores a null bar, so a second reset leaves it alone.
        PoolRecycle(BarHP);
        BarHP = null;
        SetPlayerName(null);
    }
    public void SetColor(Color color)
    {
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

    public void UpdateKingPK()
    {
    }



    #region

    /// <summary>
    /// Recycles the GameObject behind a component or GameObject, renaming it first if a name is
    /// given; null and other types are ignored.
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
        Pool.Recycle(t.gameObject, isDelete);
    }


    private void SetPlayerName(string name)
    {
        // An empty or null name recycles the label with the delete flag; the next non-empty name
        // creates a new one.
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

    private UILabel GetPlayerNameLabel(bool isAutoCrate = true)
    {
        if (TxtPlayerName == null)
        {
            // Unlike the monster label, a pet label is made with font size 20 at local height 20.
            if (isAutoCrate)
            {
                TxtPlayerName = PlayerViewFactory.CreatePlayerName(transform);    
                TxtPlayerName.text = string.Empty;
                TxtPlayerName.fontSize = 20;
                TxtPlayerName.transform.localPosition = new Vector3(0, 20, 0); 
            }
        }
        return TxtPlayerName;
    }
    #endregion
}
