/*
 * Base component for one avatar part that holds either player data or monster data and lazily
 * finds its sprite and animation follower on the same GameObject. Subclasses override the init and
 * update hooks, and ResetPart clears both data fields.
 */
using UnityEngine;
using Config; //MonData
public class BasePart : MonoBehaviour,IAvatarPart
{
	protected PlayerVO vo;
	protected tk2dSprite       partSprite;
	AnimationFollow _bodyAniFollow;
	protected MonData _data;
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public virtual void InitMonsterPart(MonData data)
	{
		_data = data;
	}
	public virtual void InitPart(PlayerVO data)
	{
		vo = data;
	}
	public virtual void UpdatePart(long configID,long fashionID=0)
	{
	}
	public virtual void SetColor(Color color)
	{
		// The sprite is only looked up after InitPart has set vo, so a part set up only through
		// InitMonsterPart keeps its color unless partSprite is assigned some other way.
		if (partSprite == null && vo != null) { 
            partSprite = gameObject.GetComponent<tk2dSprite> ();
        }
        if (partSprite != null) { 
			partSprite.color = color;
        }
	}
	public virtual void SetDepth(float posZ)
	{ 
		// Changes only z and keeps x and y.
		if (posZ != transform.position.z) { 
			transform.position = new Vector3 (transform.position.x, transform.position.y, posZ); 
		}
	}
	public virtual void setPosition(Vector3 vector)
	{ 
		transform.localPosition = vector; 
	}
	public AnimationFollow partAniFollow{
		get
		{
			// The lookup needs vo, and after the first hit the result is cached.
			if (_bodyAniFollow == null && vo != null) { 
				_bodyAniFollow = gameObject.GetComponent<AnimationFollow> (); 
			}
			return _bodyAniFollow;
		}
		set{ _bodyAniFollow = value; }
	}
	public virtual void ResetPart()
	{ 
		// The reset runs before vo is cleared, because once vo is null the getter can no longer
		// find an uncached follower.
		if (partAniFollow != null) {
			partAniFollow.Reset (); 
		}
		vo = null;
		_data = null;
	}
	public virtual string AniResId()
	{ 
		// Parts without a follower report an empty id.
		if (partAniFollow == null) {
			return string.Empty;
		}
		return partAniFollow.GetAniResID; 
	}
	public virtual void SetActive(bool isShow)
	{
		gameObject.SetActive(isShow);
	}
}
