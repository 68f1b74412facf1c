/*
 * Both click handlers only destroy this game object, whatever the choice.
 */
using UnityEngine;

public class ChargeEvent : MonoBehaviour
{
    public void OnYesClick()
    {
        Destroy(gameObject);
    }

    public void OnNoClick()
    {
        Destroy(gameObject);
    }
}
