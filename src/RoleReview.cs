/*
 * Builds a 2D avatar preview of a player from a PlayerVO: a body on bodyGo, optional wing and
 * weapon sub-parts, and a strengthen halo effect chosen from the player's strengthen outlook
 * entry. Init can be called more than once; each part is created on first use, then reset and
 * updated on later calls, and each animator is cached once. Sorting orders stack the effect at 1,
 * wing at 2, body at 3 and weapon at 4, and the sub-parts copy bodyGo's local position. OnDestroy
 * resets each part and releases the halo animation's reference count.
 */
using PrireLin.Managers;
using Config;
using UnityEngine;

public class RoleReview :MonoBehaviour {
	public GameObject bodyGo;
	private IAvatarPart AvatarBodyPart;
	private IAvatarPart AvatarWeaponPart;
	private IAvatarPart AvatarWingPart;
	private PlayerVO _playerVo;
	tk2dSpriteAnimator _bodyAnimator;
	tk2dSpriteAnimator _wingAnimator;
	tk2dSpriteAnimator _weaponAnimator;
	tk2dSpriteAnimator _strengthenEffect;

	private void OnDestroy(){
		_DisposeResources();
	}

	/// <summary>
	/// Each dispose step copes with a part that was never created.
	/// </summary>
	void _DisposeResources(){
		_DisposeBodyResources ();
		_DisposeWingResources ();
		_DisposeWeaponResources ();
		_DisposeStrengthenEffectResources ();
	}

	void _DisposeWeaponResources(){		
		if(AvatarWeaponPart == null){
			return;			
		}
		
		AvatarWeaponPart.ResetPart();
	}

	void _DisposeWingResources(){		
		if(AvatarWingPart == null){
			return;			
		}

		AvatarWingPart.ResetPart();
	}

	void _DisposeBodyResources(){		
		if(AvatarBodyPart == null){
			return;			
		}		

		AvatarBodyPart.ResetPart();
	}

	public void Init(PlayerVO playerVo){
		_playerVo = playerVo;

		// The body goes first, and the wing and weapon then align to bodyGo's position.
		_InitBody ();	
		_InitWing ();
		_InitWeapon ();

		_InitStrengthenEffect ();
	}

	private void _InitWing(){
		// Hidden first so that a wing from an earlier Init doesn't stay visible when the player
		// has no wing entry or both ids are zero.
		if(AvatarWingPart != null){
			(AvatarWingPart as WingPart).gameObject.SetActive(false);
		}
		if (_playerVo.OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING)) {
			// A wing is shown when either the config id or the fashion id is non-zero.
			if(_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING].cfg_id != 0
				|| _playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING].fashion_id != 0){
					// A missing part is created and initialised; an existing one is reset before
					// the update.
					if(AvatarWingPart == null){
						AvatarWingPart = PlayerViewFactory.CreateSubPart(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING,this.transform);
						AvatarWingPart.InitPart(_playerVo);
					}else{
						_DisposeWingResources();
					}
					
					AvatarWingPart.UpdatePart(_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING].cfg_id,_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WING].fashion_id);
					AvatarWingPart.setPosition(bodyGo.transform.localPosition);					
					if(_wingAnimator == null){
						_wingAnimator =  (AvatarWingPart as WingPart).gameObject.GetComponent<tk2dSpriteAnimator>();
					}
					// The weapon and the halo get the same 95 scale.
					_wingAnimator.gameObject.transform.localScale = new Vector3(95,95,1);
					
					_wingAnimator.Sprite.SortingOrder = 2;
					_wingAnimator.Play("SOUTHEAST_IDEL");
					_wingAnimator.PlayFromFrame(0);
			}
		}
	}

	private void _InitStrengthenEffect()
	{
		// Without a strengthen entry the remembered level is cleared and the halo is destroyed, so
		// a later entry always rebuilds it.
		if(_playerVo.OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_STRENGTHEN))
		{
			UpdateStrengthenEffect(_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_STRENGTHEN]);		
		}
		else
		{
			_lastStrengthen = 0;
			if(null != _strengthenEffect)
			{
				GameObject.Destroy(_strengthenEffect.gameObject);
				_DisposeStrengthenEffectResources();
				_strengthenEffect = null;
			}			
		}
	}
	/// <summary>
	/// Last strengthen level shown. 0 means none, which makes the next matching config rebuild the
	/// halo.
	/// </summary>
	private int _lastStrengthen = 0;
	/// <summary>
	/// Resource id whose count is held; _DisposeStrengthenEffectResources releases it.
	/// </summary>
	private string strengthEffectResId;
	public void UpdateStrengthenEffect(NetProtocol.OutlookPopertyList outlook)
	{
		int newId = (int)outlook.cfg_id;
		// The config depends on both the outlook id and the career; a null result removes the
		// halo.
		DataStrenSuit cfg = ManagerTemplate<ItemManager>.instance.GetStrengthenEffectCfg(newId,_playerVo.career);
		if(cfg != null)
		{
			// If the level is the same as the one already shown, nothing is reloaded.
			if(_lastStrengthen != cfg.stren)
			{
				_lastStrengthen = cfg.stren;
				// The callback fetches the animation again by its resource id and shows it; a
				// non-null immediate return is shown at once.
				var ani = ManagerTemplate<AniResManager>.instance.GetAssetAnimation(cfg.halosResId, AnimationResData.AniType.skill, ()=>{
					_ShowStrenthenEffect(ManagerTemplate<AniResManager>.instance.GetAssetAnimation(cfg.halosResId, AnimationResData.AniType.skill), cfg.halosResId);
				});
				
				if(null != ani){
					_ShowStrenthenEffect(ani, cfg.halosResId);
				}
			}
		}
		else
		{
			_lastStrengthen = 0;
			if(null != _strengthenEffect)
			{
				GameObject.Destroy(_strengthenEffect.gameObject);
				_DisposeStrengthenEffectResources();
				_strengthenEffect = null;
			}
		}
	}

	void _DisposeStrengthenEffectResources(){
		// Clearing the id after reduceCount means a second call releases nothing.
		if(strengthEffectResId != null){
			ManagerTemplate<AniResManager>.instance.reduceCount(strengthEffectResId);
			strengthEffectResId = null;
		}
	}

	void _ShowStrenthenEffect(tk2dSpriteAnimation ani, string id)
	{
		// The previous id's count is released before the new id is stored, so only one id is held
		// at a time.
		_DisposeStrengthenEffectResources();
		strengthEffectResId = id;

		if(null == _strengthenEffect)
		{
			// Created once and raised to y = 70; later calls reuse it with the new library and
			// clip.
			_strengthenEffect = PlayerViewFactory.CreateStrengthenEffect(this.transform);
			_strengthenEffect.transform.localPosition = new Vector3(_strengthenEffect.transform.localPosition.x,70,_strengthenEffect.transform.localPosition.z);
		}

		_strengthenEffect.Sprite.SortingOrder = 1;
		_strengthenEffect.Library = ani;
		_strengthenEffect.Play(id);
		_strengthenEffect.PlayFromFrame(0);
		_strengthenEffect.gameObject.transform.localScale = new Vector3(95,95,1);
	}

	
	private void _InitWeapon(){
		if(AvatarWeaponPart != null){
			(AvatarWeaponPart as WeaponPart).gameObject.SetActive(false);
		}
		if (_playerVo.OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON)) {
			
			if(_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON].cfg_id != 0 ||
			   _playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON].fashion_id != 0){
				   
					if(AvatarWeaponPart == null){
						AvatarWeaponPart = PlayerViewFactory.CreateSubPart(PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON,this.transform);
						AvatarWeaponPart.InitPart(_playerVo);
					}else{
						_DisposeWeaponResources();
					}
					
					AvatarWeaponPart.UpdatePart(_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON].cfg_id,_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_WEAPON].fashion_id);
					AvatarWeaponPart.setPosition(bodyGo.transform.localPosition);
					if(_weaponAnimator == null){
						_weaponAnimator = (AvatarWeaponPart as WeaponPart).gameObject.GetComponent<tk2dSpriteAnimator>();
					}
					 _weaponAnimator.gameObject.transform.localScale = new Vector3(95,95,1);
					
					_weaponAnimator.Sprite.SortingOrder = 4;
					 // Plays only when the weapon part has an animation library.
					 if (_weaponAnimator.Library != null)
					{
						_weaponAnimator.Play("SOUTHEAST_IDEL");
						_weaponAnimator.PlayFromFrame(0);
					}

					
			}
		}
	}


	private void _InitBody(){
		// Created once from bodyGo and the player type; later calls reset it. Every call then
		// reinitialises it with the current PlayerVO.
		if(AvatarBodyPart == null){
			AvatarBodyPart = PlayerViewFactory.CreatBodyPart(bodyGo,_playerVo.type);
		}else{
			_DisposeBodyResources();
		}		
		
		AvatarBodyPart.InitPart(_playerVo);
		
		// The body outlook is optional; without it only InitPart has run.
		if (_playerVo.OutLookDict.ContainsKey((byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_BODY)) {
			
			AvatarBodyPart.UpdatePart(_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_BODY].cfg_id,_playerVo.OutLookDict[(byte)PlayerData.OutlookProperty.OUTLOOK_PROPERTY_BODY].fashion_id);
			
			
		}
		
		if(_bodyAnimator == null){
			_bodyAnimator = bodyGo.GetComponent<tk2dSpriteAnimator>();
		}
		_bodyAnimator.Sprite.SortingOrder = 3;
		_bodyAnimator.playAutomatically = true;
		_bodyAnimator.Play("SOUTHEAST_IDEL");
		_bodyAnimator.PlayFromFrame(0);
			
	}
}
