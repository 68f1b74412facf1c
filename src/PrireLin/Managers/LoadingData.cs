using System;
using PureMVC.Patterns;

namespace PrireLin.Managers
{
    /// <summary>
    /// The body of the loading notes. loadingValue (0..1) and desc set the bar; isHidden updates
    /// without bringing the screen up, isShowDesc shows the description, bgHidden hides the
    /// background and fadeIn fades the screen in. LoadingMediator calls onComplete once: after the
    /// screen is up for a start note, after the bar has shown the value for an update note.
    /// fadeEnd of an update to 1 runs once the screen has gone again.
    /// </summary>
    public class LoadingData
    {
        public float loadingValue;
        public string desc;
        public bool isHidden;
        public bool isShowDesc;
        public bool bgHidden;
        public bool fadeIn;
        public Action onComplete;
        public Action fadeEnd;

        /// <summary>
        /// Sets value and description, and the callback to run when the bar shows them, then
        /// sends the note with this data.
        /// </summary>
        public void loadingAndNotify(string notificationName, float value, string description, Action callback = null)
        {
            loadingValue = value;
            desc = description;
            onComplete = callback;
            Facade.Instance.SendNotification(notificationName, this);
        }
    }
}
