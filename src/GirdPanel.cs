/*
 * Runs a guide-editing overlay. A coroutine scrolls hint text across the screen. Update turns
 * right-mouse drags into a rectangle in a 1280×720 space centred on the origin. Pressing the right
 * button raycasts into the UI layer and shows the name of the Panel under the cursor. Holding the
 * button stretches a sprite from the press point to the cursor and prints the rectangle's centre
 * and size. The O key toggles a mask object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Guide的事件处理器
/// </summary>
public class GirdPanel : Panel
{
    //Label nDec 动态文本
    public UILabel nDec;
    public GameObject goMask;
    public UILabel posUI;
    public UILabel PlaneName;
    public UILabel SizeUi;
    public UISprite wideSpr;

    /// <summary>
    /// True only between the right-button press and its release. While it is false, mEndPos stops
    /// following the cursor, so the last rectangle stays frozen.
    /// </summary>
    private bool isShow = false;
    private Vector3 mStrPos = Vector3.zero;
    private Vector3 mEndPos = Vector3.zero;

    /// <summary>
    /// Index into strList of the tip last shown. It is advanced before each use, so the first tip
    /// shown is index 1, then 2, then 0.
    /// </summary>
    int star = 0;
    string[] strList = { "[ff0000]Dir[-]表示剑的方向,0,1,2,3 分别对应上,下,左,右",
        "[ff0000]Close,1[-],表示关闭界面上的所有面板",
        "[ff0000]xxxx,1000000[-],表示必须完成xxxx步才能触发当前引导",
    };
    #region 生命周期函数
    void OnEnable()
    {
        goMask.SetActive(false);

        StartCoroutine(PlayTimeDec());       
    }
    IEnumerator PlayTimeDec()
    {
        Vector3 pos = new Vector3(1000, 300, 0);

        nDec.text = "新手引导编辑界面,欢迎您[ff0000]按O键[-]，切换遮罩";
        while (true)
        {
            // The text starts at x 1000 and moves 4 units a frame, so the first reset comes after
            // 651 steps (1000 − 2604 = −1604). Later passes start at 700.
            if (pos.x < -1600)
            {
                pos = new Vector3(700, 200, 0);
                ++star;

                if (star >= strList.Length)
                    star = 0;

                nDec.text = "[00ff00]温馨提示(Extar字段)[-]：" + strList[star];

            }
            pos.x -= 4;
            nDec.gameObject.transform.localPosition = pos;
           
            yield return 0;
        }

    }
    #endregion
    void Update()
    {


        foreach (Camera cam in Camera.allCameras)
        {
            if (cam == Camera.main)
            {
                continue;
            }
            Vector3 pt = cam.ScreenToViewportPoint(Input.mousePosition);
            // Viewport 0..1 maps to −640..640 and −360..360, so (0.5, 0.5) becomes (0, 0) and (1,
            // 1) becomes (640, 360).
            pt.x = pt.x * 1280 - 640;
            pt.y = pt.y * 720 - 360;
            if (Input.GetMouseButtonDown(1))
            {
                isShow = true;
                mStrPos = pt;
                PlaneName.text = "没找到面板(TownUI_)";
                Ray ray = (cam.ScreenPointToRay(Input.mousePosition));
                RaycastHit hit = new RaycastHit();

                Physics.Raycast(ray, out hit, 100, 1 << UnityEngine.LayerMask.NameToLayer("UI"));

                if (hit.collider != null)
                {
                    Transform tf = hit.collider.gameObject.transform;
					Panel panel = tf.GetComponent<Panel>();

                    // Walks up the parent chain until a Panel is found or the root is passed, so
                    // clicking a child widget still reports the panel that owns it.
                    while (panel == null && tf != null)
                    {
                        tf = tf.transform.parent;
                        if (tf != null)
                        {
                            panel = tf.GetComponent<Panel>();
                        }
                    }
					if (panel != null)
                    {
						string fullName = panel.gameObject.name;
                        fullName = fullName.Substring(fullName.LastIndexOf("/")+1);
                        if (fullName != "GirdPanel")
                        {
                            PlaneName.text = "[ff0000]新手标题:[ffff00]" + fullName;
							PlaneName.text += "\n[ff0000]全路径:[ffff00]" + panel.gameObject.name;
                        }
                    }
                }

            }
            else if (Input.GetMouseButtonUp(1))
            {
                isShow = false;
            }
            else if (Input.GetKeyUp(KeyCode.O) == true)
            {
                goMask.SetActive(!goMask.activeSelf);
            }

            if (isShow)
            {

                mEndPos = pt;
            }
            // The sprite is anchored at the top-left corner, taking the smaller x and the larger y
            // of the two points. From start (100, 50) to end (−20, 150), that corner is (−20,
            // 150), the width is 120, the height is 100, and the printed centre is (40, 100).
            Vector3 pt1 = mStrPos;

            if (pt1.x > mEndPos.x)
            {
                pt1.x = mEndPos.x;
            }

            if (pt1.y < mEndPos.y)
            {
                pt1.y = mEndPos.y;
            }

            wideSpr.gameObject.transform.localPosition = pt1;

            wideSpr.height = Mathf.Abs((int)(mStrPos.y - mEndPos.y));

            wideSpr.width = Mathf.Abs((int)(mStrPos.x - mEndPos.x));

            if (isShow)
            {
                pt.x = (mStrPos.x + mEndPos.x) / 2;

                pt.y = (mStrPos.y + mEndPos.y) / 2;

                posUI.text = "[ff0000]鼠标位置:X[ffff00]" + ((int)pt.x).ToString() + "[ff0000]  Y[ffff00]" + ((int)pt.y).ToString();

                SizeUi.text = "[ff0000]图片大小:X[ffff00]" + wideSpr.width.ToString() + "[ff0000]  Y[ffff00]" + wideSpr.height.ToString();
            }
        }
    }
}
