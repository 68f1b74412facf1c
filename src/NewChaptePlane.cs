/*
 * Builds a chapter map screen for DungeonsView. setInfo takes a chapter number, and InitCurLVPanel
 * lays out one DungeonBT per path point plus the side buttons (main map, experience, boss and
 * extra outdoor lines) with their lock states. A coroutine then draws dotted trails between
 * consecutive dungeon buttons and reveals each button after its trail. Only segments unlocked
 * since the chapter was last shown, as tracked in DungeonsManager.mLastBTnum, animate slowly.
 * Button and dot objects are pooled in lists and reused across chapters, and button clicks come
 * back through ButtonOnClick, which forwards the selection to the view.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using Config;

public class NewChaptePlane : UIViewBase
{
    public DungeonsView scir_DungeonsView;

    public TextureAssetLoader nTex;
    public GameObject tempDungeonBT;
    public GameObject tempDian;
    public GameObject objEffect;

    /// <summary>
    /// Pool of dungeon buttons indexed by position in the chapter; entries past the current chapter
    /// are hidden, not destroyed.
    /// </summary>
    List<DungeonBT> DungeonBTList = new List<DungeonBT>();
    /// <summary>
    /// Pool of trail dots reused by index; clearDian hides them rather than destroying them.
    /// </summary>
    List<GameObject> DianList = new List<GameObject>();

    int curChapterFirstLVDungeonID = 0;
    /// <summary>
    /// Number of dungeon buttons treated as unlocked; it sets the trail length and picks the
    /// default selection.
    /// </summary>
    int mHasBTnum = 0;
    /// <summary>
    /// Open flags for the side buttons by index: 0 main map, 1 experience, 2 boss.
    /// </summary>
    bool[] mIsOpenExBT = new bool[4];
    /// <summary>
    /// Spacing between trail dots in local units.
    /// </summary>
    float JIANGE = 30;
    int nChapter = 0;
    /// <summary>
    /// -1 means no stored selection, so the last unlocked button is selected instead.
    /// </summary>
    int nSelectId = -1;
    Coroutine mDianCoroutine = null;

    public void setInfo(int chapter)
    {
        this.nChapter = chapter;
        SelfStart();
    }

    //获取当前地方是否开启该副本
    public bool IsOpenExBT(int id)
    {
        if (id >= mIsOpenExBT.Length)
        {
            return false;
        }
        return mIsOpenExBT[id];
    }
    //设置当前停在哪个副本按钮当中
    public void setCurDungeonBT(int i)
    {
        nSelectId = i;
    }

    public void OpenExpPlane()
    {
        scir_DungeonsView.OpenExpPlane();
    }

    IEnumerator CreateDianCoroutine(int curNum = 0, int endCurNum = 0)
    {
        //等待一段时间==============
        objEffect.SetActive(false);
        clearDian();
        DungeonBTList[0].gameObject.SetActive(true);
        int index = 0;
        // Segment i runs from button i-1 to button i, so button 0 is shown before the loop with no
        // trail.
        for (int i = 1; i < endCurNum; i++)
        {
            if (i >= DungeonBTList.Count)
            {
                break;
            }

            Vector3 pos = DungeonBTList[i - 1].gameObject.transform.localPosition;
            Vector3 pos2 = DungeonBTList[i].gameObject.transform.localPosition;

            Vector3 dir = Vector3.Normalize(pos2 - pos);
            // Dots per segment are distance divided by JIANGE, plus one when the truncated
            // remainder is at least 20. Distance 100 gives 3 and dots at 30 and 60; distance 110
            // gives 4 and dots at 30, 60 and 90. The last step is skipped, so the dots stop short
            // of the button.
            int numDuan = (int)(Vector3.Distance(pos2, pos) / JIANGE);
            if ((int)Vector3.Distance(pos2, pos) % JIANGE >= JIANGE * 2f / 3)
            {
                numDuan++;
            }


            int hhhh = 0;
            for (int j = 0; j < numDuan - 1; j++)
            {
                Vector3 pos3 = pos + dir * JIANGE * (j + 1);
                createDian(pos3, index++);


                // Segments ending at index curNum or later are newly unlocked and show a dot every
                // 0.3 s; earlier ones yield one frame every tenth dot to spread the work.
                if (i >= curNum)
                {
                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    if (hhhh++ > 8)
                    {
                        hhhh = 0;
                        yield return 0;
                    }
                }
                // While the view has the top item selected, the segment's end button is selected
                // as its trail is drawn.
                if (scir_DungeonsView.nIsSelectTop)
                {
                    DungeonBTList[i].setSelect(true);
                }
            }
            DungeonBTList[i].gameObject.SetActive(true);
        }
        objEffect.SetActive(true);
        yield return 0;
        // Only after every segment is drawn does the view hear of completion, together with the
        // main map's open flag.
        scir_DungeonsView.CreateDianOver(mIsOpenExBT[0]);
    }

    void SelfStart()
    {
        // Uses the view's chapter number plus one, not nChapter; the buttons then take consecutive
        // dungeon ids starting from this first id.
        this.curChapterFirstLVDungeonID = DungeonsManager.instance.GetCurChapterFirstDungeonID(scir_DungeonsView.curChapterNum + 1);
        InitCurLVPanel();
    }

    //塞传送令界面
    public void sentTrans(string name, bool isSuo, Int32 line)
    {
        scir_DungeonsView.showTranPlane(name, isSuo, line);
    }

    public void sentBossHome(string timeDec, bool isCanGo)
    {
        scir_DungeonsView.showBossHome(timeDec, nChapter, isCanGo);
    }

    void createDian(Vector3 pos, int index)
    {
        // Dots sit 10 units above the path point.
        Vector3 pos2 = pos;
        pos2.y += 10;
        GameObject go = null;
        // Instantiates only when the pool has no entry at this index, so the pool grows to the
        // longest trail drawn so far.
        if (DianList.Count <= index)
        {
            go = GameObject.Instantiate(tempDian);
            go.transform.parent = tempDian.transform.parent;
            go.transform.localScale = tempDian.transform.localScale;
            DianList.Add(go);
        }
        else
        {
            go = DianList[index];
        }
        go.SetActive(true);
        go.transform.localPosition = pos2;
    }

    void clearDian()
    {
        for (int i = 0; i < DianList.Count; i++)
        {
            DianList[i].SetActive(false);
        }
    }

    void InitCurLVPanel()
    {
        mHasBTnum = 0;
        int hasBTnum = 0;
        objEffect.SetActive(false);
        int stayerID = -1;
        //章节信息
        MainLineChapterInfo nChapterInfo = DungeonsManager.instance.getChapterInfo(nChapter);

        Config.DungeonMainLineAward info = DungeonsManager.instance.GetChapterAwareListByChapterNum(nChapter);
        string path = "UI/Texture/Login/" + info.mapSprName;
        string ss = info.mapSprName;
        // Tries a local Resources texture first and falls back to the asset loader by bare name.
        Texture tex = Resources.Load(path) as Texture;
        if (tex != null)
        {
            nTex.SetTexture(tex);
        }
        else
        {
            nTex.SetAsset(ss, null);
        }

        //隐藏所有副本按钮
        for (int i = 0; i < DungeonBTList.Count; i++)
        {
            DungeonBTList[i].gameObject.SetActive(false);
        }
        // Builds one button per path point, stopping at the first missing dungeon so the shown
        // buttons form an unbroken run from index 0.
        for (int i = 0; i < info.mapLu.Count; i++)
        {
            Config.MapLuData map = info.mapLu[i];
            Config.DungeonTemplate dInfo = DungeonsManager.instance.GetDungeonData(curChapterFirstLVDungeonID + i);
            if (dInfo != null)
            {
                if (i >= DungeonBTList.Count)
                {
                    GameObject aa2 = GameObject.Instantiate(tempDungeonBT);
                    aa2.transform.parent = tempDungeonBT.transform.parent;
                    aa2.transform.localScale = new Vector3(1, 1, 1);
                    DungeonBTList.Add(aa2.GetComponent <DungeonBT>()) ;
                }
                DungeonBTList[i].transform.localPosition = new Vector3(map.posx, map.posy, 0);

                DungeonBT s_DungeonBT = DungeonBTList[i];
                s_DungeonBT.gameObject.SetActive(false);
                s_DungeonBT.mainPlane = this;
                s_DungeonBT.objEffect = objEffect;
                //拼接achorsprite
                string achorSpriteName = string.Empty;
                int star = 0;

                achorSpriteName = MapSceneManager.instance.getMapInfo(dInfo.sceneId).sceneName;
                // stayerID comes from the first valid dungeon only and is passed to every button.
                if (stayerID == -1)
                {
                    stayerID = DungeonsManager.instance.getDungeonLouNum(curChapterFirstLVDungeonID + i);
                }
                star = DungeonsManager.instance.getDungeonXingNum(nChapterInfo, curChapterFirstLVDungeonID + i);

                //设置一个正常的BT
                hasBTnum++;
                s_DungeonBT.setSuo(false);
                s_DungeonBT.setInfo(achorSpriteName, map.sprName, curChapterFirstLVDungeonID + i, stayerID, star);
                //end 设置一个正常的BT
            }
            else
            {
                break;
            }
        }

        string temp = string.Empty;
        if (nChapterInfo != null)
        {
            string achorSpriteName = "没找到数据";
            Config.SceneTemplate assetInfo = MapSceneManager.instance.getMapInfo(info.sceneId);
            if (assetInfo != null)
            {
                achorSpriteName = "[ffff00]" + MapSceneManager.instance.getMapInfo(info.sceneId).sceneName;
            }
            scir_DungeonsView.nExperBT[0].setInfo(achorSpriteName, 0, this, "map_1_" + nChapter.ToString());
            temp = achorSpriteName;
            // The unlocked count is the chapter's layer count plus one, capped by the buttons
            // built: 4 layers give 5, but only 3 buttons cap it at 3.
            mHasBTnum = nChapterInfo.dungeon_layers.Length + 1;
            if (hasBTnum < mHasBTnum)
            {
                mHasBTnum = hasBTnum;
            }
        }
        int curPassXing;
        int curMaxPassXing;
        DungeonsManager.instance.GetDungeonPassXingNum(nChapter, out curPassXing, out curMaxPassXing);
        int num = 0;
        // Resets every side button and extra line before the desc list decides which ones to show.
        for (int i = 0; i < scir_DungeonsView.nExperBT.Count; i++)
        {
            scir_DungeonsView.nExperBT[i].gameObject.SetActive(false);
            mIsOpenExBT[i] = false;
        }
        for (int i = 0; i < scir_DungeonsView.nExperExBT.Count; i++)
        {
            scir_DungeonsView.nExperExBT[i].gameObject.SetActive(false);
        }
        string ssName = string.Empty;
        string decName = string.Empty;

        for (int i = 0; i < info.desc.Count; i++)
        {
            string name = info.desc[i];
            string name2 = "没有数据";
            if (info.descEnd.Count > i)
            {
                name2 = info.descEnd[i];
            }

            // An entry written as the literal "null" is skipped without advancing num, so later
            // buttons shift left into its slot; a "null" end text becomes empty.
            if (name == "null")
            {
                continue;
            }
            else if (name2 == "null")
            {
                name2 = string.Empty;
            }

            if (scir_DungeonsView.nExperBT.Count <= i)
            {
                break;
            }

            // Shown side buttons are laid out 170 units apart, starting from nExperBT[0]'s
            // position.
            Vector3 offsetVector3 = new Vector3(num * 170, 0, 0);
            scir_DungeonsView.nExperBT[i].gameObject.SetActive(true);
            scir_DungeonsView.nExperBT[i].gameObject.transform.localPosition = scir_DungeonsView.nExperBT[0].gameObject.transform.localPosition + offsetVector3;

            scir_DungeonsView.nExperBT[i].setDecLab(name, name2);
            if (i == 0)
            {
                ssName = name;
                decName = name2;
                mIsOpenExBT[0] = DungeonsManager.instance.IsOpenDungeon(info.mapConds, curPassXing, curMaxPassXing);
                scir_DungeonsView.nExperBT[0].isLock(!mIsOpenExBT[0]);
            }
            else if (i == 1)
            {
                mIsOpenExBT[1] = DungeonsManager.instance.IsOpenDungeon(info.expConds, curPassXing, curMaxPassXing);
                scir_DungeonsView.nExperBT[1].isLock(!mIsOpenExBT[1]);
                scir_DungeonsView.nExperBT[1].setInfo("经验副本", 1, this, "map_2_0");
            }
            else if (i == 2)
            {
                mIsOpenExBT[2] = DungeonsManager.instance.IsOpenDungeon(info.bossConds, curPassXing, curMaxPassXing);
                scir_DungeonsView.nExperBT[2].isLock(!mIsOpenExBT[2]);
                Config.SceneTemplate assetInfo = MapSceneManager.instance.getMapInfo(info.bossMap);
                string achorSpriteName = "没有数据";
                if (assetInfo != null)
                {
                    achorSpriteName = "[ffff00]" + MapSceneManager.instance.getMapInfo(info.bossMap).sceneName;
                }
                scir_DungeonsView.nExperBT[2].setInfo(achorSpriteName, 2, this, "map_3_0");
                // When the boss button is open but IsOpenBossHome(7) is false, its label switches
                // to BOSS.
                if (mIsOpenExBT[2] && !DungeonsManager.instance.IsOpenBossHome(7))
                {
                    scir_DungeonsView.nExperBT[2].setDecLab("BOSS", name2);
                }

            }
            num++;
        }

        NetProtocol.OutdoorLineInfo neType = DungeonsManager.instance.getOutdoorLine(nChapter);

        // The first outdoor line goes on the main map button. Every further line gets a copy of
        // that button, reused from nExperExBT or cloned from nExperBT[0], placed after the shown
        // side buttons and given the main map's text, label and lock.
        if (neType != null)
        {
            if (neType.lines.Length > 0)
            {
                scir_DungeonsView.nExperBT[0].setLineInfo(neType.lines[0]);
            }

            //创建其他的pan
            for (int i = 1; i < neType.lines.Length; i++)
            {
                
                Vector3 offsetVector3 = new Vector3(num++ * 170, 0, 0);
                GameObject go = null;
                if (i >= scir_DungeonsView.nExperExBT.Count)
                {
                    go = GameObject.Instantiate(scir_DungeonsView.nExperBT[0].gameObject);
                    go.transform.parent = scir_DungeonsView.nExperBT[0].gameObject.transform.parent;
                    go.transform.localScale = new Vector3(1, 1, 1);
                    scir_DungeonsView.nExperExBT.Add(go);
                }
                else
                {
                    go = scir_DungeonsView.nExperExBT[i];
                }

                go.transform.localPosition = scir_DungeonsView.nExperBT[0].gameObject.transform.localPosition + offsetVector3;
                go.SetActive(true);
                ExperBT corresExBT = go.GetComponent<ExperBT>();
                corresExBT.setInfo(temp, 0, this, "map_1_" + nChapter.ToString());
                corresExBT.setDecLab(ssName, decName);
                corresExBT.isLock(!mIsOpenExBT[0]);
                corresExBT.setLineInfo(neType.lines[i]);
            }
        }

        // Slow animation starts from the count stored on the last visit, and then the new count is
        // stored. With 3 before and 4 now, only the segment into button 3 animates slowly; a first
        // visit starts from the new count, so nothing animates slowly.
        int beginCur = mHasBTnum;

        if (DungeonsManager.instance.mLastBTnum.ContainsKey(nChapter))
        {
            beginCur = DungeonsManager.instance.mLastBTnum[nChapter];
        }
        DungeonsManager.instance.mLastBTnum[nChapter] = mHasBTnum;
                 
        // Stopping the previous run keeps two coroutines from writing into the same dot pool.
        if (mDianCoroutine != null)
        {
            this.StopCoroutine(mDianCoroutine);
        }
        mDianCoroutine = this.StartCoroutine(CreateDianCoroutine(beginCur, mHasBTnum));

        //判断锁状态
        if (!mIsOpenExBT[0] || !scir_DungeonsView.nIsSelectTop)
        {
            // Reached when the main map is locked or the top item is not chosen: selects the
            // stored button, or else the last unlocked one.
            if (nSelectId != -1)
            {
                DungeonBTList[nSelectId].setSelect(true);
            }
            else
            {
                DungeonBTList[mHasBTnum - 1].setSelect(true);
            }
        }
    }


    public void ButtonOnClick(string sceneName, int dungoenId, string iconName, int curNum, int maxNum)
    {
        if (scir_DungeonsView == null)
        {
            return;
        }
        scir_DungeonsView.dungeonsSelectedSceneName = sceneName;
        scir_DungeonsView.dungeonsSelectedID = dungoenId;
        scir_DungeonsView.ReadyToChallegeLV(curNum, maxNum);


        // If no button has this id, count stays 0 and button 0 becomes the default level.
        int count = 0;
        for (int i = 0; i < DungeonBTList.Count; i++)
        {
            if (DungeonBTList[i].mDungeonId == dungoenId)
            {
                count = i;
                DungeonBTList[i].setSelect(true);
                break;
            }
        }

        // Static defaults on DungeonsView record nChapter minus one and the button index.
        DungeonsView.defChapter = nChapter - 1;
        DungeonsView.defLv = count;
    }

    public void SetSelect(int i)
    {
        DungeonBTList[i].setSelect(true);
    }
}
