/*
 * Hides its object five seconds after each enable; on disable it zeroes the timer and asks the
 * player view to hide the fight mark.
 */
using UnityEngine;

public class PlayerFightMarkView: MonoBehaviour
{
    private float countTime = 0;
    public PlayerView playerView;

    void Update()
    {
        countTime -= Time.deltaTime;
        if (countTime <= 0 )
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        countTime = 5;
    }

    void OnDisable()
    {
        countTime = 0;
        
        //功能相关图标更新
        if ((bool)playerView)
        {
            playerView.ShowFightMark(false);
        }
    }
}
