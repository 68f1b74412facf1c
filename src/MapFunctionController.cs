/*
 * Swaps the per-scene function UI under this object. UpdateFunction destroys the previously
 * spawned UI and looks up the scene function config by the map's sceneType. It spawns the
 * configured prefab through Pool and, for "leave_dun" and "find_statues", lifts the prefab to the
 * grandparent and hides this object's parent. NormalMapFunction ends up hidden on every path.
 */
using UnityEngine;


using PureMVC.Interfaces;

using PureMVC.Patterns;




public class MapFunctionController : MonoBehaviour {

    public GameObject NormalMapFunction;

    public GameObject DungeonMapFunction;

    private GameObject curFunction;

    void Start()
    {
    }
    public void UpdateFunction(Config.SceneTemplate mapinfo)
    {
        if (curFunction != null)
        {
            Destroy(curFunction);
            curFunction = null;
        }
        Config.CfgSceneFunc func = ManagerTemplate<MapSceneManager>.instance.getSceneFuncCfg(mapinfo.sceneType);
        if (func != null)
        {
            // The text "null" means no extra UI; the parent is still activated below.
            if (func.functionUI != "null") {
                GameObject funui = Pool.Get(func.functionUI, this.transform);
                if (funui != null)
                {

                    curFunction = funui;
                    NormalMapFunction.SetActive(false);
                }
            }
            
            this.transform.parent.gameObject.SetActive(true);
            
            if (curFunction != null)
            {
                switch (func.function)
                {
                    case "leave_dun":
                        // The UI is moved to the grandparent so it stays visible after this
                        // object's parent is deactivated. The quit button is shown here, while
                        // "find_statues" hides it.
                        curFunction.transform.parent = transform.parent.parent;
                        curFunction.transform.localPosition = Vector3.zero;
                        transform.parent.gameObject.SetActive(false);
                        DungeonMapFunction dm = curFunction.GetComponent<DungeonMapFunction>();
                        if (null != dm)
                        {
                            dm.btnQuitMap.gameObject.SetActive(true);
                        }
                        break;
                    case "find_statues":
                        curFunction.transform.parent = transform.parent.parent;
                        curFunction.transform.localPosition = Vector3.zero;
                        transform.parent.gameObject.SetActive(false);
                        DungeonMapFunction dm2 = curFunction.GetComponent<DungeonMapFunction>();
                        if (null != dm2)
                        {
                            dm2.btnQuitMap.gameObject.SetActive(false);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
       
        NormalMapFunction.SetActive(false);
    }
}
