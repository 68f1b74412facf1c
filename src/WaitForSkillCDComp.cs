/*
 * Waits until the public cooldown and the given skill's cooldown are both over, or until more than
 * 300 ticks have passed, whichever comes first. It then clears FightManager.waitCDAction, sends
 * "USE_SKILL_BY_REATK" through the PureMVC facade with the skill's useSkillType as the body (1
 * when the skill is unknown), and removes itself. The timeout fires on the 302nd tick, when the
 * post-incremented index was 301.
 */
using PrireLin.Interfaces;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class WaitForSkillCDComp : ITickObject
{
	private int SkillID;
	
	private int index;
    public WaitForSkillCDComp (long skillID)
	{
        // The long skill ID is narrowed to int for the cooldown and skill lookups.
        SkillID = (int)skillID;
	}

    public void Update()
	{
       if (index++ > 300) 
	   {
				ManagerTemplate<FightManager>.instance.waitCDAction = null;
        	 	GameSkill skill = ManagerTemplate<SkillManager>.instance.GetSkillInfo(this.SkillID);
        		int tag = skill == null?1:skill.useSkillType;
				Facade.Instance.SendNotification(TownCommand.NAME,tag, "USE_SKILL_BY_REATK");
				PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);
	   }
       else if (!ManagerTemplate<FightManager>.instance.IsInPublicCD() && !ManagerTemplate<FightManager>.instance.IsSkillInCD(this.SkillID)) 
	   {
				ManagerTemplate<FightManager>.instance.waitCDAction = null;
        	 	GameSkill skill = ManagerTemplate<SkillManager>.instance.GetSkillInfo(this.SkillID);
        		int tag = skill == null?1:skill.useSkillType;
				Facade.Instance.SendNotification(TownCommand.NAME, tag, "USE_SKILL_BY_REATK");
				PrireLin.ZALMERIOBaseEngine.RemoveTickObject(this);
	   }
	}
}
