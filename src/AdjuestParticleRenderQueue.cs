/*
 * Sets the render queue of this object's shared material to 6000; in the editor it does this every
 * frame, and in play mode it does it once and then disables itself.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjuestParticleRenderQueue : MonoBehaviour 
{
	private int renderQueue = 6000;
	bool runOnlyOnce = true;

	void Start()
	{
		Update();
	}

	// Update is called once per frame
	void Update () 
	{
		AdjuestRender(gameObject,renderQueue);
	
		if(runOnlyOnce && Application.isPlaying)
		{
			enabled = false;
		}
	}

	public static void	AdjuestRender(GameObject go, int iQueue)
	{
		if(go.renderer != null && go.renderer.sharedMaterial != null)
		{
			go.renderer.sharedMaterial.renderQueue = iQueue;
		}
	}
}
