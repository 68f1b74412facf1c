using UnityEngine;

namespace AnimationUtil
{
    public class AnimationFramsEvent
    {
	    /// <summary>
	    /// Name of the event to fire and the frame index it fires on.
	    /// </summary>
	    public string eventName;
	    public int eventFrams;
    }
}
