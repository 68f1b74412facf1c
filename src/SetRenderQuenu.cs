/*
 * Forces every material on the renderer into queue baseQuene + addQuene, 3020 by default, at start
 * and again each frame.
 */
using UnityEngine;

public class SetRenderQuenu : MonoBehaviour {
	public Renderer m_renderer;
	public int addQuene=20;
	public int baseQuene = 3000;
	
		void Start () {
		SetRender();
		}
		
		void SetRender()
		{
		int m_quene=addQuene+baseQuene;
		JZLog.Log(m_quene, "");
		foreach (Material m_mat in m_renderer.materials) 
		{
			if (m_mat.renderQueue != m_quene)
			{
				m_mat.renderQueue = m_quene;
			}
		}
		}

	void Update()
	{
		SetRender();
	}
	
	}
