/*
 * Shows a floating number over an avatar once, on the first Update, and removes itself from the
 * tick list in the same tick. The popup is taken from the pool under the parent of the avatar's
 * view and placed 60 units above the view. It is prefixed with "+" for green and "-" for any other
 * colour, and scaled to 0.2.
 */
using PrireLin;
using PrireLin.Interfaces;
using UnityEngine;

public class NumberPopupEffectAction : ITickObject
{
	public NumberPopupEffectAction(MapAvatarData player, int effectValue, NumberPopView.ColorType colorType = NumberPopView.ColorType.green)
	{
		this.EffectAvatar = player;
		this.EffectValue = effectValue;
		this.EffectColor = colorType;
	}

	public void Update()
	{
		ZALMERIOBaseEngine.RemoveTickObject(this);
		// If the avatar or its view is missing, nothing is shown.
		if (this.EffectAvatar != null && null != this.EffectAvatar.PlayerView)
		{
			GameObject gameObject = this.EffectAvatar.PlayerView.gameObject.transform.parent.gameObject;
			GameObject popObject = Pool.Get(ResConfig.NUMBER_POP_EFFECT, gameObject.transform);
			if (null != popObject)
			{
				NumberPopView component = popObject.GetComponent<NumberPopView>();
				component.Reset();
				// The sign comes from the colour, not from EffectValue. A value of 30 with a
				// non-green colour still gets "-".
				component.ShowAdd((this.EffectColor != NumberPopView.ColorType.green) ? "-" : "+", string.Empty);
				// The offset is added to the view's local position, which places the popup in the
				// same parent space the popup was created under.
				component.InitWithPlayViewPosition(this.EffectAvatar.PlayerView.gameObject.transform.localPosition + new Vector3(0f, 60f, 0f));
				component.SetEffectType(NumberPopView.EffectType.cure, Vector3.zero);
				component.SetNumber(this.EffectValue.ToString(), this.EffectColor, string.Empty);
				component.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			}
		}
	}

	private MapAvatarData EffectAvatar;

	private int EffectValue;

	private NumberPopView.ColorType EffectColor;
}
