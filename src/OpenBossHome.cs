/*
 * Clicking opens the dungeon floor panel prefab, passing "6" to UIManager.
 */
using UnityEngine;

public class OpenBossHome : MonoBehaviour {
    void OnClick()
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel", true, "6", 0, null, 100,false);
    }
}
