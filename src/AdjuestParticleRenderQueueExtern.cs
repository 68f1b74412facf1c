/*
 * Gives the shared material of every child Renderer, inactive ones included, a rising render queue
 * that starts at renderQueue. AgainUpdate sets a new base and re-enables the component for one
 * more pass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjuestParticleRenderQueueExtern : MonoBehaviour 
{
	public int renderQueue = 6000;
	bool runOnlyOnce = true;
	
	void Start()
	{
		Update();
	}

	public void AgainUpdate(int readerquese)
	{
		renderQueue = readerquese;
		this.enabled = true;
	}
	// Update is called once per frame
	void Update () 
	{
		Renderer[] amarr = gameObject.GetComponentsInChildren<Renderer>(true);
		for (int i=0; amarr!=null && i<amarr.Length; i++)
			AdjuestParticleRenderQueue.AdjuestRender(amarr[i].gameObject, renderQueue+i);
		
		if(runOnlyOnce && Application.isPlaying)
		{
			enabled = false;
		}
	}
}
