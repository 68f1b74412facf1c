/*
 * Holds the tween and label for one entry of a scrolling tip list.
 */
using UnityEngine;

public class EndlessContent : MonoBehaviour
{
    public UIPlayTween twcontent;

    public UILabel txtContent;

 
	
}
