/*
 * Shows a cooldown overlay for the skill in slot Index by polling the fight manager ten times a
 * second instead of every frame. Start caches the sprite this sits on, hides that sprite and the
 * splash animation, and starts the polling. UpdateCD then turns that sprite on and off, fills it,
 * and raises SKILL_CD_OVER when a cooldown ends.
 */
using UnityEngine;
using PrireLin.Managers;
using System;

public class SkillCDWathcher : MonoBehaviour 
{
    public int Index;
    public UISpriteAnimation SpAni;
    private long SkillID;
    private UISprite SkillSP;
    private bool LastCDState;
    private GameSkill skillInfo;
    private UIButton skillButton;
    private UISprite[] sprites;
    void Start()
    {
        skillButton = transform.parent.GetComponent<UIButton>();
        sprites = transform.parent.GetComponentsInChildren<UISprite>();
        SkillSP = this.GetComponent<UISprite>();
        SkillSP.enabled = false;
        SpAni.gameObject.SetActive(false);
        // When the splash animation finishes, it is rewound and hidden so it is ready for its next
        // play.
        SpAni.OnAniFinished = OnCDSplashAniFinished;
        InvokeRepeating("UpdateCD", 0.1f, 0.1f);
    }


    void Update()
    {
      
    }
    private void OnCDSplashAniFinished()
    {
        SpAni.ResetToBeginning();
        SpAni.gameObject.SetActive(false);
    }
    private void UpdateCD()
    {
        // Empty slots are skipped, and the overlay stays as it was.
        if (ManagerTemplate<SkillManager>.instance.SetSkills.ContainsKey(Index))
        {
            SkillID = ManagerTemplate<SkillManager>.instance.SetSkills[Index].mskillinfo.skill_id;
            bool isInPublicCD = false;
            float f = ManagerTemplate<FightManager>.instance.GetSkillCDRunning(ManagerTemplate<SkillManager>.instance.SetSkills[Index].baseskillcfg,out isInPublicCD);
            // A value above 0 counts as a running cooldown and is copied into fillAmount
            // unchanged.
            if (f > 0)
            {
                SkillSP.fillAmount = f;
            }
            if (f <= 0 )
            { 
                // The enabled flag marks that a cooldown was being shown, so SKILL_CD_OVER fires
                // once per cooldown and not on every idle tick.
                if(SkillSP.enabled)
                {
                    SkillSP.enabled = false;
                    EventManager.instance.DispatchEvent(ManagerTemplate<SkillManager>.instance, "SKILL_CD_OVER", Index);
                }
            }
            else if(!SkillSP.enabled)
            {
                // Entering a cooldown turns the overlay on and matches its sprite to the skill's
                // icon, renaming it only when the name differs.
                SkillSP.enabled = true;   
                string currState = ManagerTemplate<SkillManager>.instance.SetSkills[Index].baseskillcfg.icon.ToString(); 
                if (currState != SkillSP.spriteName)
                {
                    SkillSP.spriteName = currState;
                }
            }
            LastCDState = isInPublicCD;
        }
    }
}
