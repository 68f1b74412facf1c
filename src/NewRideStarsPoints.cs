/*
 * Star row for a mount. SetStar tints the first star entries white and the rest black;
 * SetStarCount shows the first count entries and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Patterns;

public class NewRideStarsPoints : MonoBehaviour {
    public UIGrid nStars;
    public List<UISprite> Stars = new List<UISprite>();

    public void StarsPoints(MountGetResp re,Config.Mountcfg cfg)
     {
         // On the final mount, with full stars, zero points and no next id, the call goes through
         // TheLastRide. Like the normal path, it tints re.star stars.
         if (re.star == cfg.starsPerId && re.point == 0 && cfg.nextId == 0)
         {
             TheLastRide(re,cfg);
             return;
         }
         SetStar(re.star);
     }

    /// <summary>
    /// 设置点亮
    /// </summary>
    public void SetStarCount(int count)
    {
        for (int i = 0; i < Stars.Count; ++i)
        {
            if (i < count)
            {
                Stars[i].gameObject.SetActive(true);
            }
            else
            {
                Stars[i].gameObject.SetActive(false);
            }
        }
    }
    void TheLastRide(MountGetResp re,Config.Mountcfg cfg)
    {
        SetStar(re.star);
    }
    public void SetStar(int star)
    {
        for (int i = 0; i < Stars.Count; ++i)
        {
            if (i < star)
            {
                Stars[i].color = Color.white;
            }
            else
            {
                Stars[i].color = Color.black;
            }
        }
    }
}
