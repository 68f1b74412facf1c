/*
 * Shows the header of a selected armour: name, description, level badge and a picture that is
 * grayed and locked while the armour is inactive. SetInfo reads the config for the given id and
 * level. It loads the picture only when nRareWearResp, which must be assigned beforehand, holds an
 * entry with that id.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class RareWearInfo : MonoBehaviour {
    public TextureAssetLoader rareWearTex;
	public UISprite lockSp;
	public UISprite LevelSprite;
    public UILabel nameLabel;
    public UILabel desLabel;
	public UILabel title_2;
    public UILabel nActiveUpTypeLabel;

    public UIButton nGotoLineBt;
	public UIButton nTraDesBt;
	
	public GameObject nTips;
	public int headerSpace;

    /// <summary>
    /// Eleven entries, used here only as a limit on the badge index.
    /// </summary>
    private string[] buff = new string[]{ "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
    
    private Config.GodEquipData _pracfg;
    private NetProtocol.GodArmorInfo _resp;
    public NetProtocol.GodArmorResp nRareWearResp;

    private int effect_id = -1;
    private int effect_lv = -1;
    
    public void Awake()
    {
		Pool.GetComponent<UIEventListener>(nTraDesBt).onClick = OnClickDesBtn;
    }
	private void OnClickDesBtn(GameObject go)
	{
		// Shows a fixed text tip.
		TextTip.show(12);
	}
    public void  SetInfo(NetProtocol.GodArmorInfo info)
    {
        Config.GodEquipData cfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(info.id, info.lv);
        if (cfg != null)
        {
            // active_status 0 means gray, lock shown and tween off; any other value does the
            // opposite.
            rareWearTex.GetComponent<GrayItem>().playGray(info.active_status == 0);
            rareWearTex.GetComponent<TweenPosition>().enabled = (info.active_status != 0 );
            lockSp.gameObject.SetActive(info.active_status == 0);
            nameLabel.text = cfg.name;
			// The badge uses the tens digit of the level: lv 23 gives "CB_2jie". It is set only
			// for lv below 110, the length of buff times ten.
			int index2 = cfg.lv / 10;
			if (index2 < buff.Length)
			{
				LevelSprite.spriteName = "CB_" + (cfg.lv / 10) + "jie";
			}
            _pracfg = cfg;
            _resp = GetWearById(cfg.id);
            if (_resp != null)
            {
                effect_id = _resp.id;
                effect_lv = _resp.lv;
                rareWearTex.SetAsset(cfg.image, null);
            }
			desLabel.text = cfg.desc;
			_SetWeaponLevelPosition();
        }
    }
    
    /// <summary>
    /// Linear search by id; null if nRareWearResp is unset or has no match.
    /// </summary>
    public NetProtocol.GodArmorInfo GetWearById(int id)
    {
        if (nRareWearResp != null)
        {
            for (int i = 0; i < nRareWearResp.item_infos.Length; i++)
            {
                if (nRareWearResp.item_infos[i].id == id)
                {
                    return nRareWearResp.item_infos[i];
                }
            }
        }
        return null;
    }
    
    private void _SetWeaponLevelPosition()
    {
        // Puts the badge to the left of the name, assuming centred pivots: name at x 0, width 120,
        // headerSpace 10, badge width 40 gives -60-10-20 = -90.
        LevelSprite.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x - nameLabel.width/2 - headerSpace - LevelSprite.width/2,LevelSprite.transform.localPosition.y,LevelSprite.transform.localPosition.z);
    }
}
