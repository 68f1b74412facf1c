/*
 * Shows one name label over an escorted object's avatar, built by the factory on the first name
 * update and returned to the pool by ResetHeader. InitHeader has to run first because the label
 * text is read from the PlayerVO it stores; blood, title and PK updates do nothing here.
 */
using UnityEngine;

public class EscortHeader : MonoBehaviour, IAvatarHeader
{
    private UILabel TxtPlayerName = null;
    private PlayerVO playerVO = null;
    private string strNpcName = null;

    public void InitHeader(PlayerVO data)
    {
        playerVO = data;
        // Looks up the escort configuration by the data's ConfigID and keeps the car name it
        // holds.
        strNpcName = ManagerTemplate<TaskManager>.instance.GetSingleEscortCfg((int)data.ConfigID).carName;
        UpdatePlayerName(string.Empty);
    }

    public void UpdatePlayerName(string suffix)
    {
        // The label is made only once; ResetHeader clears this field, so the next update builds a
        // fresh label at local height 70.
        if (TxtPlayerName == null)
        {
            TxtPlayerName = PlayerViewFactory.CreatePlayerName(transform);
            TxtPlayerName.fontSize = 20;
            TxtPlayerName.transform.localPosition = new Vector3(0.00f, 70.0f, 1.00f);
        }
        TxtPlayerName.text = playerVO.nickName;
    }

    public void UpdateTitleHeader()
    {
    }
    public void setPosition(Vector3 position)
    {
        gameObject.transform.localPosition = position;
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
        TxtPlayerName = null;
    }

    public void SetColor(Color color)
    {
        if (TxtPlayerName != null)
        {
            TxtPlayerName.color = color;
        }
    }


    public void UpdateKingPK()
    {
    }
}
