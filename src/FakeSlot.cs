/*
 * One placeholder slot past the usable backpack. It shows a level hint and hides its content once
 * the player reaches that level. Clicking its add button invokes ClickFakeBt if a callback is set.
 */
using UnityEngine;

public class FakeSlot : MonoBehaviour {
	public UILabel txtfakehint;
	public UISprite spLock;
    public UISprite spAdd;
    public GameObject content;
    public UIButton nAddCellBt;
    public delegate void delegatefFake();
    public delegatefFake ClickFakeBt;

	private int mlevel = 0;

	void Awake()
	{
		ResetSlot ();
        Pool.GetComponent<UIEventListener>(nAddCellBt).onClick = ClickAddCellBt;
    }

    private void ClickAddCellBt(GameObject go)
    {
        if (ClickFakeBt != null) {
            ClickFakeBt();
        }
    }

	public void UpdateSlot(int slotlevel)
	{
		// Text and icon offsets change only when the level differs, but content visibility is
		// rechecked on every call. ResetSlot puts the level back to 0, so the next UpdateSlot
		// rewrites the text.
		if (mlevel != slotlevel)
		{
			mlevel = slotlevel;
			txtfakehint.text = PrireLin.Managers.OTManager.instance.GetOT("COMMON_LV", mlevel.ToString());
            spLock.gameObject.transform.localPosition = new Vector3(0, 11, 0);
            spAdd.gameObject.transform.localPosition = new Vector3(0, 11, 0);
        }

        if (PlayerManager.me.lv >= mlevel)
        {
            content.SetActive(false);
        }
        else {
            content.SetActive(true);
        }
	}

    public void ResetSlot()
	{
		mlevel = 0;
		txtfakehint.text = string.Empty;
        spLock.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        spAdd.gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }
}
