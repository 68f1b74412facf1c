/*
 * Sets the slider value to the HP fraction of the player data.
 */
using UnityEngine;

public class BloodInfoView : MonoBehaviour
{
    public int curHP;
    private int maxHP;
    public UILabel hpStateLabel;
    public PlayerVO playerData;

    private UISlider bloodbar;

    void Start()
    {
        bloodbar = this.gameObject.GetComponent<UISlider>();
    }

    public void updateBloodBar(int curHP, int maxHP)
    {
        // The fraction divides curHP by playerData.maxHP; 30 out of 120 gives 0.25.
        bloodbar.value = (float)curHP / (float)playerData.maxHP;

    }

}
