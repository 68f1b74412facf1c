/*
 * Fires a skill's visual-effect event either on a chosen frame of a sprite animation or at once.
 * The frame path looks up a per-skill frame event, marks one frame of the animator's current clip
 * and installs a one-shot handler that dispatches the configured event name. Whenever the
 * animator, the config entry, the clip or the frame is missing, eventTriggerByType dispatches a
 * fixed event name for the type right away.
 */
using PrireLin.Managers;

namespace AnimationUtil
{
    public class AnimationFramsEventOperate
    {
        /// <summary>
        /// Defers the dispatch until the animator reports the marked frame, so the effect lines up
        /// with the animation; obj and args pass unchanged to whichever dispatch path runs.
        /// </summary>
        public static void animationFramsEventTrigger(object obj, tk2dSpriteAnimator partAnimator, int EventType, long skillId, params object[] args)
        {
            AnimationFramsEvent animationFramsEvent = ManagerTemplate<SkillManager>.instance.getSkillFramsEvent(EventType, skillId);

            if (partAnimator != null && animationFramsEvent != null)
            {
                if (partAnimator.CurrentClip != null)
                {
                    tk2dSpriteAnimationFrame frame = null;
                    // Frame indexes past the end are clamped to the last frame: with an 8-frame
                    // clip and eventFrams 10, frame 7 is marked.
                    if (animationFramsEvent.eventFrams > (partAnimator.CurrentClip.frames.Length - 1))
                    {
                        frame = partAnimator.CurrentClip.GetFrame(partAnimator.CurrentClip.frames.Length - 1);
                    }
                    else
                    {
                        frame = partAnimator.CurrentClip.GetFrame(animationFramsEvent.eventFrams);
                    }

                    if (frame != null)
                    {
                        frame.triggerEvent = true;
                        // Assigning replaces any handler already on the animator. On first firing
                        // the handler clears the frame flag and unhooks itself, so the event is
                        // sent once per trigger call.
                        partAnimator.AnimationEventTriggered = delegate(tk2dSpriteAnimator DelAnimator, tk2dSpriteAnimationClip DelAnimatorClip, int DelFram)
                        {
                            frame.triggerEvent = false;
                            partAnimator.AnimationEventTriggered = null;
                            EventManager.instance.DispatchEvent(obj, animationFramsEvent.eventName, args);
                        };
                    }
                    else
                    {
                        eventTriggerByType(obj, EventType, args);
                    }
                }
                else
                {
                    // With no current clip to bind to, the effect fires immediately.
                    eventTriggerByType(obj, EventType, args);
                }

            }
            else
            {
                eventTriggerByType(obj, EventType, args);
            }
        }

        public static void eventTriggerByType(object obj, int type, params object[] args)
        {
            string eventName = string.Empty;
            // An event type outside the four listed leaves the name empty, and then nothing is
            // dispatched.
            switch (type)
            {
                case (int)AnimationFramsEvent.EVENT_TYPE.PERSIST_EFFECT_WITH_ANIMATION:
                    eventName = "SKILL_BEGIN_EFFECT";
                    break;
                case (int)AnimationFramsEvent.EVENT_TYPE.FLY_EFFECT_WITH_ANIMATION:
                    eventName = "SKILL_FLY_EFFECT";
                    break;
                case (int)AnimationFramsEvent.EVENT_TYPE.END_EFFECT_WITH_ANIMATION:
                    eventName = "SKILL_END_EFFECT";
                    break;
                case (int)AnimationFramsEvent.EVENT_TYPE.HURT_EFFECT_WITH_ANIMATION:
                    eventName = "SKILL_HURT_EFFECT";     
                    break;
            }

            if (!string.IsNullOrEmpty(eventName))
            {
                EventManager.instance.DispatchEvent(obj, eventName, args);
            }

        }
    }

}
