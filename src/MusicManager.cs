/*
 * Plays, pools and stops game audio through the static instance. PlayMusic routes each request by
 * its timeDp code: 10000 plays a clip that must not overlap itself, other positive values play a
 * timed clip, 0 plays or resumes a named loop, and -1 replaces the single exclusive clip. Every
 * route ends in CreateAudioObject, which reuses an idle AudioObj from AudioObjectList or fetches a
 * new one, and ResAudioObject later returns finished objects to that list. Three dictionaries
 * track loops, the exclusive clip and the non-overlapping clips by name, so StopMusic, ClearMusic
 * and UpdateMusic can reach them.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin;
using PrireLin.Managers;
using System;

public class MusicManager
{
    /// <summary>
    /// Pool path passed to Pool.Get whenever a new AudioObj has to be fetched.
    /// </summary>
    string MusicPath = "UI/Prefab/Music/Audio";

    /// <summary>
    /// Filled by addClip, which overwrites any clip already stored under the same name.
    /// </summary>
    public Dictionary<string, AudioClip> AudioSourcesList = new Dictionary<string, AudioClip>();      

    /// <summary>
    /// Created by the static initializer, so instance is never null.
    /// </summary>
    private static MusicManager _instance = new MusicManager();

    /// <summary>
    /// Idle AudioObj components waiting for reuse. CreateAudioObject takes from index 0 and
    /// ResAudioObject appends, keeping at most five because it destroys a returned object once the
    /// list already holds more than four.
    /// </summary>
    List<AudioObj> AudioObjectList = new List<AudioObj>();


    /// <summary>
    /// Loops keyed by clip name. Entries stay after StopMusic, so a later PlayLoopAudio reactivates
    /// the same object instead of creating another.
    /// </summary>
    Dictionary<string, AudioObj> AudioLoop = new Dictionary<string, AudioObj>();
    /// <summary>
    /// Holds at most one entry, the exclusive clip started with timeDp -1. PlayExAudio and
    /// StopMusic destroy whatever it holds before anything new is added.
    /// </summary>
    Dictionary<string, AudioObj> AudioEx = new Dictionary<string, AudioObj>();

    /// <summary>
    /// Clips started with timeDp 10000, kept by name so PlayMusic can refuse a second copy while
    /// the first is still playing.
    /// </summary>
    Dictionary<string, AudioObj> onlyOncePlaying = new Dictionary<string, AudioObj>();


    public void addClip(string name, AudioClip ac)
    {
        AudioSourcesList[name] = ac;
    }

    public static MusicManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Subscribes UpdateSet to UPDATE_SOUND_SETTING. Without this call, loop volumes change only
    /// when UpdateMusic is called directly.
    /// </summary>
    public void Init()
    {
        PrireLin.Managers.EventManager.instance.AddEventListener(instance, "UPDATE_SOUND_SETTING", UpdateSet, false, false);
    }

    /// <summary>
    /// Pauses or resumes all audio through AudioListener.pause, leaving every tracked object and
    /// dictionary untouched.
    /// </summary>
    public void SetJingYin(bool isJingYin)
    {
        AudioListener.pause = isJingYin;
    }




    /// <summary>
    /// Event handler; the arguments are ignored and every loop volume is reapplied.
    /// </summary>
    private void UpdateSet(params System.Object[] args)
    {
        UpdateMusic();
    }

    public void ClearMusic()
    {
        // Stops the exclusive clip and destroys the loops and once-only copies, so the next scene
        // starts its music on fresh objects.
        StopMusic();
        foreach (var item in AudioLoop)
        {
            if (item.Value != null)
            {
                UnityEngine.GameObject.Destroy(item.Value.gameObject);
            }
        }
        AudioLoop.Clear();
        foreach (var item in onlyOncePlaying)
        {
            if (item.Value != null)
            {
                UnityEngine.GameObject.Destroy(item.Value.gameObject);
            }
        }
        onlyOncePlaying.Clear();
    }

    //进入场景播放背景音乐
    public void PlaySceneMusic()
    {
        // With no name, StopMusic destroys the exclusive clip and deactivates every loop, so the
        // previous scene's music goes silent first.
        instance.StopMusic();
        // A sceneBgm of "0" marks a map with no music. The map info is fetched again for each
        // check, and the music starts as a loop (timeDp 0).
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() != null&&ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneBgm != "0")
        {
            instance.PlayMusic(ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneBgm.ToString(), 0);
        }
    }

    //音频接口
    public void PlayMusic(string name, float timeDp = -1, float volume = -1,System.Action callBack=null)
    {
        // Nothing plays while AudioObj reports the music limit reached; this check runs before any
        // routing.
        if (AudioObj.isMaxMusicCount()) return;
        // For example, playerHurtMusic called twice in a row: the second call finds the first
        // object still playing and returns, so hits do not stack. Once that object has stopped or
        // been destroyed, a new object replaces the dictionary entry.
        if (timeDp == 10000)
        {
            if (onlyOncePlaying.ContainsKey(name))
            {
                AudioObj temp = onlyOncePlaying[name];
                if (temp != null)
                {
                    if (temp.fAudioSource != null && temp.fAudioSource.isPlaying)
                    {
                        return;
                    }
                }              
                CreateAudioObject(name, timeDp, volume, callBack);
            }
            else
            {
                CreateAudioObject(name, timeDp, volume, callBack);
            }
        }
        else if(timeDp > 0)
        {
            CreateAudioObject(name, timeDp, volume, callBack);
        }
        else if (timeDp == 0)
        {
            PlayLoopAudio(name, volume);          
        }
        else if (timeDp == -1)
        {
            // Negative values other than -1, such as -2, match no branch and play nothing.
            PlayExAudio(name, volume, callBack);
        }
    }

    /// <summary>
    /// Destroys the current exclusive clip and decrements AudioObj.count for it before starting the
    /// new one, so an empty name just stops it.
    /// </summary>
    void PlayExAudio(string name, float volume,System.Action callBack=null)
    {
        foreach (var item in AudioEx)
	        {
                AudioObj temp = item.Value;
                if (temp != null)
                {
                    AudioObj.count--;
                    UnityEngine.GameObject.Destroy(temp.gameObject);
                }
	        }      
        AudioEx.Clear();
        if (name == string.Empty)
        {
            return;
        }       
        // Stored under its name. A null result from CreateAudioObject is stored as well.
        AudioEx[name] = CreateAudioObject(name, -1, volume,callBack);
    }

    /// <summary>
    /// Reuses the object already registered under name, even one deactivated by StopMusic. A new
    /// object is created and registered only when none exists or the stored one compares equal to
    /// null, for example after it was destroyed.
    /// </summary>
    void PlayLoopAudio(string name, float volume)
    {
        AudioObj oldAudio = null;
        if (AudioLoop.ContainsKey(name))
        {
            oldAudio = AudioLoop[name];
        }
        if (oldAudio == null)
        {
            oldAudio = CreateAudioObject(name, 0, volume);
            if (oldAudio == null)
            {
                return;
            }
            AudioLoop[name] = oldAudio;
        }
        if (oldAudio == null)
        {
            return;
        }
        // With no explicit volume, walk and 120901_3 follow the sound-effect setting and every
        // other loop follows the music setting; UpdateMusic applies the same split.
        if (volume == -1)
        {        
                if (name != "walk"&&name!="120901_3")
                {
                    oldAudio.setMusicVolume(SettingManager.instance.soundData.MusicValue); ;
                }
                else
                {
                    oldAudio.setMusicVolume(SettingManager.instance.soundData.SoundValue);
                }               
        }
        else
        {
           oldAudio.setMusicVolume(volume);
        }
        // Reactivating the object is what resumes a loop that StopMusic deactivated.
        oldAudio.gameObject.SetActive(true);
    }

    //更新音量
    public void UpdateMusic()
    {
        // Only loops are updated; exclusive and timed clips keep the volume they started with.
        foreach (var item in AudioLoop)
        {
            AudioObj temp = item.Value;
            if (temp != null)
            {
                    if (item.Key != "walk" && item.Key != "120901_3")
                    {
                        temp.setMusicVolume(SettingManager.instance.soundData.MusicValue); ;
                    }
                    else
                    {
                        
                    temp.setMusicVolume(SettingManager.instance.soundData.SoundValue);
                    }
                
            }
        }      
        
    }

    //是否播放音乐
    public bool isPlayMusic(string name= "")
    {
        // Reports registration, not playback: a loop that StopMusic deactivated still counts as
        // playing.
        if (AudioLoop.ContainsKey(name))
        {
            return true;
        }
        if (AudioEx.ContainsKey(name))
        {
            return true;
        }
        if (onlyOncePlaying.ContainsKey(name))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The exclusive clip is destroyed first, whatever the name. An empty name then deactivates
    /// every loop and returns, leaving timed and 10000 clips playing. A given name deactivates that
    /// loop and destroys that non-overlapping clip.
    /// </summary>
    public void StopMusic(string name = "")
    {
        foreach (var item in AudioEx)
	        {
                AudioObj temp = item.Value;
                if (temp != null)
                {
                    AudioObj.count--;
                    UnityEngine.GameObject.Destroy(temp.gameObject);
                }
	        }      
        AudioEx.Clear();
        if (name == string.Empty)
        {
            foreach (var item in AudioLoop)
            {
                AudioObj temp = item.Value;
                if (temp != null)
                {
                    temp.gameObject.SetActive(false);
                }               
            }            
            return;
        }    
        
        if (AudioLoop.ContainsKey(name))
        {
            AudioObj oldAudio = AudioLoop[name];
            if (oldAudio != null)
            {
                oldAudio.gameObject.SetActive(false);
            }           
        }
        // The 10000 clip is destroyed rather than paused, so a later PlayMusic with 10000 finds no
        // live object and creates a new one.
        if (onlyOncePlaying.ContainsKey(name))
        {
            AudioObj temp = onlyOncePlaying[name];
            if (null != temp)
            {
                AudioObj.count--;
                UnityEngine.GameObject.Destroy(temp.gameObject);
            }    
        }        
    }

    /// <summary>
    /// Takes the first idle object if there is one. It swaps in a fresh one from Pool.Get when that
    /// entry is null or its AudioSource is not active and enabled. With an empty list it fetches
    /// one directly. Pool.Get is called only while ZALMERIOBaseEngine.instance exists, and that
    /// instance's transform becomes the parent.
    /// </summary>
    AudioObj CreateAudioObject(string name, float timeDp = 3, float volume = -1,System.Action callBack=null)
    {
        AudioObj oldAudio = null;
        if (AudioObjectList.Count > 0)
        {
            oldAudio = AudioObjectList[0];
            if (null == oldAudio)
            {
                AudioObjectList.Remove(AudioObjectList[0]);
                if (null != ZALMERIOBaseEngine.instance)
                {
                    GameObject audio = Pool.Get(MusicPath, ZALMERIOBaseEngine.instance.transform);
                    oldAudio = audio.GetComponent<AudioObj>();
                }
            }
            else
            {
                // Activated before the check below, so the check does not reject the object merely
                // for being deactivated while idle.
                AudioObjectList[0].gameObject.SetActive(true);
                AudioObjectList.Remove(AudioObjectList[0]);
            }
            if (!oldAudio.fAudioSource.isActiveAndEnabled)
            {
                oldAudio = null;               
                if (null != ZALMERIOBaseEngine.instance)
                {
                    GameObject audio = Pool.Get(MusicPath, ZALMERIOBaseEngine.instance.transform);
                    oldAudio = audio.GetComponent<AudioObj>();
                }
            }
        }
        else if (null != ZALMERIOBaseEngine.instance)
        {
            GameObject audio = Pool.Get(MusicPath, ZALMERIOBaseEngine.instance.transform);
            oldAudio = audio.GetComponent<AudioObj>();
        }
        if (null != oldAudio)
        {
            // Registering here lets a replacement overwrite the previous entry for the same name.
            if (timeDp == 10000)
            {
                if (onlyOncePlaying.ContainsKey(name))
                {
                    onlyOncePlaying[name] = oldAudio;
                }
                else
                {
                    onlyOncePlaying.Add(name, oldAudio);
                }
            }
            oldAudio.setInfo(name, timeDp,callBack);
            // The default volume here is the sound-effect setting; PlayLoopAudio then sets loop
            // volumes again from the music setting.
            if (volume == -1)
            {                  
                oldAudio.setMusicVolume(SettingManager.instance.soundData.SoundValue);
               
            }
            else
            {
                oldAudio.setMusicVolume(volume);
            }            
        }
        // Reparented under the main camera when one exists, so the audio follows the camera.
        if (Camera.main != null && oldAudio != null)
        {
            oldAudio.transform.parent = Camera.main.transform;
        }
       return oldAudio;
    }

    /// <summary>
    /// Returns a finished object to the idle list. It first drops the object from the
    /// non-overlapping map and, if it is the exclusive clip, empties that map, so isPlayMusic no
    /// longer reports it.
    /// </summary>
    public void ResAudioObject(AudioObj obj)
    {
        // The key is collected during the loop and removed afterwards, because a Dictionary cannot
        // be modified while it is being enumerated.
        string staleKey = null;
        foreach (var item in onlyOncePlaying)
        {
            if (item.Value == obj)
            {
                staleKey = item.Key;
            }
        }
        if (staleKey != null)
        {
            onlyOncePlaying.Remove(staleKey);
        }
        if (AudioEx.ContainsValue(obj))
        {
            AudioEx.Clear();
        }
        // With five objects already idle (Count > 4), the returned object is destroyed, capping
        // the list at five.
        if (AudioObjectList.Count > 4)
        {
            UnityEngine.GameObject.Destroy(obj.gameObject);
        }
        else
        {
        obj.gameObject.SetActive(false);
        AudioObjectList.Add(obj);
        }
    }

    //玩家穿戴装备音效
    public void playerEquipMusic()
    {
        playOnceMusic("wear_equip");
    }

    //玩家掉落极品装备
    public void dropGreatItemMusic()
    {
        playOnceMusic("drop_great_item");
    }

    //玩家掉落垃圾装备
    public void dropBadItemMusic()
    {
        playOnceMusic("drop_bad_goods");
    }

    //玩家暴击
    public void playerCritMusic(int career)
    {
        // The clip name is built from the career number; for example, career 2 gives "2_crit".
        playOnceMusic(career + "_crit");
    }

    //玩家死亡
    public void playerDieMusic(int career)
    {
        playOnceMusic(career + "_die");
    }

    //玩家受伤
    public void playerHurtMusic(int career)
    {
        // Uses 10000 rather than playOnceMusic, so repeated hurts do not overlap.
        PlayMusic(career + "_hurt",10000);
    }

    //玩家拾取物品
    public void pickItemMusic()
    {
        playOnceMusic("pick_item");
    }

    //玩家拾取货币
    public void pickMoneyMusic()
    {
        playOnceMusic("pick_money");
    }

    //玩家升级
    public void playerLevelUpMusic()
    {
        playOnceMusic("role_level_up");
    }

    //ui界面按钮的点击
    public void uiButtonClickMusic()
    {
        playOnceMusic("ui_click");
    }

    //玩家行走的音乐
    public void walkMusic()
    {
        // Loops through PlayLoopAudio; stopWalkMusic only deactivates it, so the next call resumes
        // the same object.
        playLoopMusic("walk");
    }

    public void stopWalkMusic()
    {
        StopMusic("walk");
    }

    public void rideWalkMusic()
    {
        playLoopMusic("ride_walk");
    }

    public void stopRideWalkMusic()
    {
        StopMusic("ride_walk");
    }

    //玩家技能升级
    public void skillLevelUpMusic()
    {
        playOnceMusic("skill_level_up");
    }

    //玩家符文升级
    public void fuwenLevelUpMusic()
    {
        playOnceMusic("fuwen_level_up");
    }


    //打开神秘商店
    public void openShopMusic()
    {
        playOnceMusic("open_shop");
    }

    //打开回收商店
    public void openSaleShopMusic()
    {
        playOnceMusic("open_sale_shop");
    }


    //打开制造面板
    public void openCraftMusic()
    {
        playOnceMusic("open_craft");
    }

    //制造阶段操作成功
    public void craftOperateSuccessMusic()
    {
        playOnceMusic("operate_success");
    }

    //制造阶段操作失败
    public void craftOperateFailMusic()
    {
        playOnceMusic("operate_fail");
    }

    //装备镶嵌成功
    public void mosaicStoneMusic()
    {
        playOnceMusic("mosaic_stone");
    }

    //战力提升
    public void powerMusic()
    {
        playOnceMusic("power");
    }

    //副本成功
    public void dungeonSuccessMusic()
    {
        playOnceMusic("dungon_win");
    }

    //任务完成音效
    public void taskFinishMusic()
    {
        playOnceMusic("task_finish");
    }

    //关闭界面
    public void closePanelMusic()
    {
        playOnceMusic("close_panel");
    }

    //回收物品
    public void recycleMusic()
    {
        playOnceMusic("recycle");
    }

    //复合炉合成
    public void furnaceCompositeMusic()
    {
        playOnceMusic("furnace_composite");
    }

    //精练阶段
    public void furnaceStrengthenMusic()
    {
        playOnceMusic("furnace_strengthen");
    }

    //公会搬运破坏果子
    public void unionTreeSeed()
    {
        playOnceMusic("union_seed");
    }
    //精华炉精化
    public void furnaceSuccinctMusic()
    {
        playOnceMusic("furnace_succinct");
    }
    //招财猫抽奖或使用道具抽奖
    public void ManekiNekoGetRewardMusic()
    {
        playOnceMusic("get_reward");
    }

    //竞技场和公会战
    public void pvpOverMusic(bool isWin)
    {
        if(isWin)
        {
            playOnceMusic("fight_win");
        }else
        {
            playOnceMusic("fight_fail");
        }
    }
    
    //领取奖励的音乐
    public void rewardMusic()
    {
        playOnceMusic("get_reward");
    }

    public void playWheelLuckyMusic()
    {
        // 10000 keeps the wheel sound from starting twice; stopWheelLuckyMusic destroys it.
        PlayMusic("wheel_luky", 10000);
    }

    public void stopWheelLuckyMusic()
    {
        StopMusic("wheel_luky");
    }
        //播放一次音乐
    public void playOnceMusic(string name, Action callBack = null)
    {
        // Timed play with time 1 at the default volume; each call creates its own object.
        PlayMusic(name, 1, -1, callBack);
    }

    public void useSkillMusic(long skillId)
    {
        // The skill id is used as the clip name and played as a timed clip.
        PlayMusic(skillId.ToString(), 1);
    }

    public void playLoopMusic(string name)
    {
        PlayMusic(name, 0, -1, null);
    }

    public void playSelectRoleMusic(int career)
    {
        // Plays as the exclusive clip at volume 1, replacing any previous exclusive sound.
        PlayMusic("select_" + career, -1, 1, null);
    }

    public void playOperatorMusic()
    {
        playOnceMusic("operator");
    }

    public void PlayLuckyMachineMusic()
    {
        // 10000 keeps a second "go" from starting while the first is still playing.
        PlayMusic("go",10000);
    }

    public void playPrivateChatMusci()
    {
        playOnceMusic("private_chat");
    }
}
