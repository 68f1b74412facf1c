/*
 * Shows two stacked labels over an NPC: the configured NPC name and, when the data carries a
 * nickname, a title label 15 units above it. InitHeader has to run first, since it stores the
 * PlayerVO and the name looked up by ConfigID that UpdatePlayerName writes. Both labels are built
 * lazily and pooled again by ResetHeader; color, blood, title and PK calls do nothing.
 */
using UnityEngine;

public class NPCHeader : MonoBehaviour, IAvatarHeader
{
    private UILabel TxtPlayerName = null;
    private UILabel TxtNpcTitle = null;
    private PlayerVO playerVO = null;
    private string strNpcName = null;

    public void InitHeader(PlayerVO data)
    {
        playerVO = data;
        strNpcName = ManagerTemplate<NpcManager>.instance.getNpcData(data.ConfigID).npcName;
        UpdatePlayerName(string.Empty);
    }
    public void setPosition(Vector3 position)
    {
        gameObject.transform.localPosition = position;
    }
    public void UpdatePlayerName(string suffix)
    {
        if (TxtPlayerName == null)
        {
            TxtPlayerName = PlayerViewFactory.CreatePlayerName(transform);
            TxtPlayerName.fontSize = 20;
            TxtPlayerName.color = ColorUtil.Create(74,253,251);
        }
        // Position is reapplied on every update, not only when the label is made.
        TxtPlayerName.transform.localPosition = new Vector3(0.00f, 0.0f, 1.00f);

        // Once made, the title label is kept and refreshed until reset, even if the nickname later
        // becomes empty.
        if (!string.IsNullOrEmpty(playerVO.nickName) && TxtNpcTitle == null)
        {
            TxtNpcTitle = PlayerViewFactory.CreatePlayerName(transform);
            TxtNpcTitle.fontSize = 20;
            TxtNpcTitle.color = ColorUtil.Create(0, 144, 255);
            TxtNpcTitle.transform.localPosition = new Vector3(0.00f, 15, 1.00f);
        }

        TxtPlayerName.text = strNpcName;
        if (TxtNpcTitle != null)
        {
            TxtNpcTitle.text = playerVO.nickName;
        }
    }

    public void UpdateTitleHeader()
    {
    }
    public void UpdateBlood(bool force = false)
    {
    }

    public void ResetHeader()
    {
        if (TxtPlayerName != null)
        {
            Pool.Recycle(TxtPlayerName.gameObject);
        }
        if (TxtNpcTitle != null)
        {
            Pool.Recycle(TxtNpcTitle.gameObject);
        }
        TxtPlayerName = null;
        TxtNpcTitle = null;
    }

    public void SetColor(Color color)
    {

    }

    public void UpdateKingPK()
    {
    }

}
