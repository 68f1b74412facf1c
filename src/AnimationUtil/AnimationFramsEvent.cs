using UnityEngine;

namespace AnimationUtil
{
    public class AnimationFramsEvent
    {
        // Skill stage an animation frame event starts (AnimationFramsEventOperate.eventTriggerByType).
        public enum EVENT_TYPE { PERSIST_EFFECT_WITH_ANIMATION = 0, FLY_EFFECT_WITH_ANIMATION = 1, END_EFFECT_WITH_ANIMATION = 2, HURT_EFFECT_WITH_ANIMATION = 3 }
	    /// <summary>
	    /// Name of the event to fire and the frame index it fires on.
	    /// </summary>
	    public string eventName;
	    public int eventFrams;
    }
}
