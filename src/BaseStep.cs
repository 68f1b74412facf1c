/*
 * Base story step; subclasses override Play, which StoryPanel calls with itself.
 */
using UnityEngine;

public class BaseStep : MonoBehaviour
{
	public string keyName;

	public virtual void Play(object ob)
	{

	}

	public virtual void EndPlay(object ob)
	{
		
	}
}
