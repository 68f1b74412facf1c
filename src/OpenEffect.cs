/*
 * Panel that closes itself through UIManager two seconds after each enable, counting down in
 * Update.
 */
using UnityEngine;

public class OpenEffect : Panel {

    float mDelay = 2;
    void OnEnable()
    {
        mDelay = 2;
    }
	void Update () {
        mDelay = Mathf.Max(0, mDelay - Time.deltaTime);
	    if(mDelay>0)
            return;
        mDelay = 2;
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this,true);
	}
}
