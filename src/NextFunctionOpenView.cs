/*
 * Shows the next function to unlock: its icon, plus either the number of levels left or an
 * "opening soon" text. Clicking opens the NEXT_FUNCTION detail panel with the stored id as its
 * parameter. setInfo must run first, because the click does nothing while the id is 0.
 */
using UnityEngine;
using Config;

public class NextFunctionOpenView : MonoBehaviour
{
    public UILabel txtLv;

    public UILabel txtLvSub;

    public UISprite funIcon;

    public UIButton btnClick;

    public UILabel txtDesc;

    private int fmId;

	// Use this for initialization
	void Start () 
    {
        Pool.GetComponent<UIEventListener>(btnClick).onClick = OnBtnClick;
	}
	
    void OnBtnClick(GameObject go)
    {
        if(fmId!=0)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.NEXT_FUNCTION , true , fmId.ToString(), 0, null, 70, false);
        }
    }

    public void setInfo(int fmId)
    {
        this.fmId = fmId;
        FunctionOpenCfg cf = ManagerTemplate<PlayerManager>.instance.GetFuncOpenCfg(fmId);
        FunctionOpenAfterConfig fcfg = ManagerTemplate<UIManager>.instance.GetWillFuncCfg(PlayerManager.me.lv);
        if(cf!=null&&fcfg!=null)
        {
            // Levels left until the upcoming unlock from GetWillFuncCfg; an unlock level of 30 at
            // level 27 gives 3.
            int cha = fcfg.lv - PlayerManager.me.lv;
            // At or past that level with the function not yet owned, only the "opening soon" text
            // shows; otherwise the count and its suffix are shown.
            if(cha <= 0 && !ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(fmId))
            {
                txtLv.gameObject.SetActive(false);
                txtLvSub.gameObject.SetActive(false);
                txtDesc.text = "即将开启";
            }else
            {
                txtLv.gameObject.SetActive(true);
                txtLvSub.gameObject.SetActive(true);
                txtDesc.text = "还差";
                txtLv.text = cha.ToString();
                txtLvSub.text = "级开启";
            }
            // Places the suffix label just after the count label, using the count label's width.
            txtLvSub.transform.localPosition = new Vector3(txtLv.transform.localPosition.x + txtLv.width , txtLvSub.transform.localPosition.y , txtLvSub.transform.localPosition.z);
            ManagerTemplate<AniResManager>.instance.SetFunctionIcon(funIcon , cf.icon);
        }
    }
}
