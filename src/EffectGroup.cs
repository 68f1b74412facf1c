/*
 * Sets the render queue on the renderers of this object and its children so that effects draw in
 * step with the UI. RT_COM follows the nearest UIPanel's starting queue, RT_LOW uses 2800 and
 * RT_MAX uses 3800. Update reapplies the queue whenever the panel's queue differs from the stored
 * one.
 */
using UnityEngine;

public class EffectGroup : MonoBehaviour
{
	public enum RenderType{
		RT_COM,
		RT_LOW,
		RT_MAX
	}
	public RenderType nType;
	public UIPanel	nPanel;
	GameObject mObj;
	int nQueue = 3000;
	void Update()
	{
		if (nPanel != null && nQueue != nPanel.startingRenderQueue)
		{
			chagreGroup();
		}

	}

	void chagreGroup()
	{
		Transform[] listT = gameObject.GetComponentsInChildren<Transform>();
		if (nType == RenderType.RT_COM)
		{
			if (nPanel != null)
			{
				nQueue = nPanel.startingRenderQueue;
			}
			else
			{
				Transform trans = gameObject.transform;

				// Walks up at most ten levels, starting with this object, looking for a UIPanel;
				// if none is found, the previous queue is kept, which is 3000 at first.
				for (int i = 0; i < 10; i++)
				{
					if (trans != null)
					{
						UIPanel panel = trans.gameObject.GetComponent<UIPanel>();
						if (panel != null)
						{
							nPanel = panel;
							nQueue = panel.startingRenderQueue;
							break;
						}
						else
						{
							trans = trans.parent;
						}
					}
					else
					{
						break;
					}
				}
			}
		}
		else if (nType == RenderType.RT_LOW){
			nQueue = 2800;
		}
		else if (nType == RenderType.RT_MAX){
			nQueue = 3800;

		}

		_changeMaterial(gameObject);
		for (int i = 0; i < listT.Length; ++i)
		{
			_changeMaterial(listT[i].gameObject);
		}
	}

	void Start()
	{
		mObj = Pool.Get("UI/Prefab/Common/EffectGroup",gameObject.transform);
		chagreGroup();
	}

	void _changeMaterial(GameObject obj)
	{
		if (mObj == obj)
			return;
		if (obj.renderer != null)
		{

			obj.renderer.material.renderQueue = nQueue;
		}
	}
}
