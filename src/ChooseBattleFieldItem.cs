/*
 * A selectable cross-server battle entry shown in an alert panel. SetData or SetInfo fills the
 * labels from a battle config and enables the start button only inside the config's level range. A
 * click sends a register request through the facade and starts a shared button cooldown. Update
 * then writes the remaining seconds onto the button label, and turns itself off once the cooldown
 * reaches zero.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PureMVC.Patterns;

public class ChooseBattleFieldItem : AlertPanelContent
{
    public UISprite nICOsp;
    public UIButton nStartLineBt;
    public UILabel nBattleNametxt;
    public UILabel nLevelDestxt;
    public UILabel nBattleDestxt;

    private CrossServiceBattleConfig cfginfo;
    private string mnStartLineBtName;
    private UILabel mnStartLineBtLabel;

    void Awake()
    {
       
        UIEventListener.Get(nStartLineBt).onClick = StartLinReq;
        mnStartLineBtLabel = nStartLineBt.GetComponentInChildren<UILabel>();
        // The button's original text is cached so Update can append the countdown and later
        // restore the plain text.
        mnStartLineBtName = mnStartLineBtLabel.text;
    }


    void Update()
    {
        // The cooldown lives in the shared KuaFuCD instance and is truncated to whole seconds, so
        // 12.7 remaining shows as "(12)".
        int cd = (int)KuaFuCD.Instance().GetPaiDuiButtonCD();
        if (cd > 0)
        {
            cd = System.Math.Max(0, cd);
            mnStartLineBtLabel.text = mnStartLineBtName + "(" + cd + ")";
            nStartLineBt.isEnabled = false;
        }
        else
        {
            // Disabling this component stops Update until StartLinReq sets enabled back to true.
            enabled = false;
            nStartLineBt.isEnabled = true;
            mnStartLineBtLabel.text = mnStartLineBtName;
        }
    }

    void StartLinReq(GameObject go)
    {
        CrossFightRegisterReq nCFRegisterReq = new CrossFightRegisterReq();

        // cfginfo must have been set by SetInfo before a click; the battle type is narrowed to
        // short for the request.
        nCFRegisterReq.id = (short)cfginfo.battleType;

        Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, nCFRegisterReq, "START_BATTLE_REQ");

        // If the cached server battle cooldown still ends in the future, tip 4233 is shown instead
        // of the queue; otherwise a 180-second queue countdown starts and the wait panel opens.
        if (ManagerTemplate<CrossServiceBattleManager>.instance.nBattleCdResp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec() > 0)
        {
            TipsManager.ShowTip(4233);
            
        }
        else
        {
            KuaFuCD.Instance().SetPaiDuiCD((float)3 * 60);
            CampWarWaitPanel.Open();
        }
        // In both branches the button locks for 30 seconds, and Update is re-enabled to count that
        // down.
        KuaFuCD.Instance().SetPaiDuiButtonCD(30);
        nStartLineBt.isEnabled = false;
        enabled = true;
    }

    public override void SetData(object obj)
    {
        // An object that is not a CrossServiceBattleConfig becomes null, which clears cfginfo and
        // leaves the widgets unchanged.
        SetInfo(obj as CrossServiceBattleConfig);
    }

    public void SetInfo(CrossServiceBattleConfig cfg)
    {
        cfginfo = cfg;

        if (cfginfo != null)
        {
            nICOsp.spriteName = cfg.ico;

            nBattleNametxt.text = cfg.battleName;
            nLevelDestxt.text = cfg.needDes;
            nBattleDestxt.text = cfg.battleDes;

            // The level range is inclusive: baseLv 40 and topLv 60 enable the button for levels 40
            // through 60.
            if (PlayerManager.me.lv >= cfg.needLv.baseLv && PlayerManager.me.lv <= cfg.needLv.topLv)
            {
                nStartLineBt.isEnabled = true;
            }
            else
            {
                nStartLineBt.isEnabled = false;

                // Out of range, Update is switched off so a finishing countdown cannot turn the
                // button back on.
                enabled = false;
            }
        }


    }
}
