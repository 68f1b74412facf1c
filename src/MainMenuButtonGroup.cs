using UnityEngine;

/// <summary>
/// No behaviour yet; Start is empty.
/// </summary>
public class MainMenuButtonGroup : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
}
