/*
 * Spins a vertical reward strip. Each frame while canMove is set, the panel's clip offset and
 * position shift by opposite amounts so the strip scrolls. Once isStop has lowered the speed to
 * minSpeed, it centres on the third entry, requests the reward and stops. ReSetShow puts the strip
 * back for another spin.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class RewardDrag : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIPanel dragPanel;
    public bool canMove;
    public bool isStop;
    public float speed = 3000;
    public float speedDetal = 18;
    public float minSpeed = 2000;
    public List<GameObject> scrollList;
    public UIGrid grid;
    private Vector2 velocity = new Vector2(0, 0);
    private float time = 0.5f;
    private float _time = 1;

    void Update()
    {
        if (canMove)
        {
            if (isStop)
            {
                // Slows by a fixed amount per frame, not per second; with the defaults 3000, 18
                // and 2000 it reaches minSpeed after 56 frames.
                speed -= speedDetal;
                speed = speed <= 0 ? 0 : speed;
            }

            dragPanel.clipOffset += new Vector2(0, speed * Time.deltaTime);
            dragPanel.transform.localPosition -= Vector3.up * speed * Time.deltaTime;
            if (speed <= minSpeed)
            {
                scrollView.GetComponent<UICenterOnChild>().enabled = true;
                scrollView.GetComponent<UICenterOnChild>().CenterOn(scrollList[2].transform);
                PrireLin.Managers.ProtocolManager.Send(CommandCode.ONE_ARM_BANDIT_REWARD_REQ, null);
                canMove = false;
            }
        }
    }

    /// <summary>
    /// Restores speed and positions but leaves canMove and isStop as they are.
    /// </summary>
    public void ReSetShow()
    {
        speed = 3000;
        dragPanel.transform.localPosition = new Vector3(dragPanel.transform.localPosition.x, 0);
        dragPanel.clipOffset = new Vector2(0, 0);
        grid.GetComponent<UIWrapContent>().enabled = false;
        for (int i = 0; i < scrollList.Count; i++)
        {
            scrollList[i].gameObject.SetActive(true);
        }
        scrollView.GetComponent<UICenterOnChild>().enabled = false;
        grid.Reposition();
    }
}
