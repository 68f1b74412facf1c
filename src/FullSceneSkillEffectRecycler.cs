using UnityEngine;

/// <summary>
/// Full-screen skill effect that goes back to the pool through the Recycler base.
/// </summary>
public class FullSceneSkillEffectRecycler : Recycler {

    private int ticket = 0;
    private int totalTime = 45;
	
	// Update is called once per frame
	void Update () {
		
		
	}
}
