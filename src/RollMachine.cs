/*
 * Runs a lamp around the border of a grid of reward cells. Awake builds the ring of cells, and
 * StartRoll launches RollStart, which speeds up and then circles at maxSpeed for smallestRound
 * laps. StopRoll then hands over to RollEnd, which runs on to the end index and makes one slowing
 * lap that stops there. Tail copies trail the lamp, touch is switched off through UIUtil until the
 * run ends or the object is disabled, and sounds and the optional colorLight follow each step
 * before the end callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RollMachine : MonoBehaviour {
    public int column;											// 列
    public int row;												// 行
    public GameObject template;									// 模版

    public int spacingW = 2;									// 项间距,格子数
    public int spacingH = 2;									// 项间距,格子数

    public float maxSpeed = 1;									// 最快速度(次数/秒）
    public float add = 1;										// 加速度(次数/秒）
    public int smallestRound = 1;								// 最小圈数 1轮=(row+column-1)*2圈

    public int tailItemNum = 3;
    public GameObject rollItem;

    /// <summary>
    /// Ring index of the cell the lamp is on; every step advances it modulo the ring size.
    /// </summary>
    int _rollIndex;
    System.Action _rollEndAction;                               // 转动结束回掉
    bool _inited;
    bool _isRunning;											// 是否运行中
    bool _break;
    int _endIndex;
    int _rollRound;
    List<GameObject> _tailItems = new List<GameObject>();
    List<GameObject> _items = new List<GameObject>();
    public ColorLight colorLight;

    void Awake() {
        // Spacing below 2 skips the whole build and leaves _inited false, so StartRoll then never
        // runs.
        if (spacingH < 2 || spacingW < 2) { return; }
        GameObject item;
        // Cells are laid clockwise from the top-left corner: across the top, down the right side,
        // back along the bottom and up the left side, with each edge stopping one short of its
        // corner. Column 4 and row 3 give 3+2+3+2 = 10 cells.
        for (int i = 0; i < column - 1; i++) {
            item = NGUITools.AddChild(this.gameObject, template);
            item.SetActive(true);
            item.transform.localPosition = new Vector3(i * spacingW, 0);            // 第一列
            _items.Add(item);
        }
        float endW = (column - 1) * spacingW;
        for (int i = 0; i < row - 1; i++) {
            item = NGUITools.AddChild(this.gameObject, template);
            item.SetActive(true);
            item.transform.localPosition = new Vector3(endW, -i * spacingH, 0);    // 最后一行
            _items.Add(item);
        }
        float endH = (row - 1) * spacingH;
        for (int i = 0; i < column - 1; i++) {
            item = NGUITools.AddChild(this.gameObject, template);
            item.SetActive(true);
            item.transform.localPosition = new Vector3(endW - i * spacingW, -endH, 0); // 最后一列
            _items.Add(item);
        }
        for (int i = 0; i < row - 1; i++) {
            item = NGUITools.AddChild(this.gameObject, template);
            item.SetActive(true);
            item.transform.localPosition = new Vector3(0, -endH + i * spacingH, 0);    // 第一行
            _items.Add(item);
        }

        // The lamp and its tails start on cell 0; the tails are hidden clones of the lamp.
        rollItem.transform.localPosition = _items[0].transform.localPosition;
        for (int i = 0; i < tailItemNum; i++) {
            item = NGUITools.AddChild(this.gameObject, rollItem);
            item.SetActive(false);
            _tailItems.Add(item);
        }

        _inited = true;
        Destroy(template);
    }

    void OnDisable() {
        StopLuckyMachineMusic();
        UIUtil.SetUICameraTouchEnable(true, true);
        _break = true;
        for (int i = 0; i < _tailItems.Count; i++) {
            _tailItems[i].gameObject.SetActive(false);
        }
        _isRunning = false;
    }

    /// <summary>
    /// 返回所有项
    /// </summary>
    public List<T> GetItems<T>() where T : MonoBehaviour {
        // Returns T from each ring cell in ring order, adding the component where a cell lacks it,
        // so a list index equals the ring index used by SetIndex and StartRoll.
        List<T> items = new List<T>();
        T item;
        for (int i = 0; i < _items.Count; i++) {
            item = _items[i].GetComponent<T>();
            if (null == item) {
                item = _items[i].AddComponent<T>();
            }
            items.Add(item);
        }
        return items;
    }
    /// <summary>
    /// 当前项(开始抽卡前不要调用，开始抽卡时赋值，用于缓存奖励卡）
    /// </summary>
    public GameObject curItem { get { return _items[_rollIndex]; } }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset() {
        SetIndex(0);
    }

    public void SetIndex(int index) {
        // The index must lie within the ring; the lamp jumps there at once without animation.
        this._rollIndex = index;
        rollItem.transform.localPosition = _items[_rollIndex].transform.localPosition;
    }

    /// <summary>
    /// 开始转动
    /// </summary>
    public void StartRoll(int endIndex, System.Action rollEndAction) {
        // Ignored while a run is in progress or when Awake skipped the build.
        if (_inited && !_isRunning) {

            UIUtil.SetUICameraTouchEnable(false, false);
            // The start sound's callback switches to the looping sound when it finishes.
            PlayLuckyMachineStartMusic(PlayLuckyMachineLoopingMusic);

            this._endIndex = endIndex;
            this._rollEndAction = rollEndAction;
            StartCoroutine(RollStart());
        }
    }

    IEnumerator RollStart() {
        // Although set here, the flag is already true when StartRoll returns, because
        // StartCoroutine runs this up to its first yield at once.
        _isRunning = true;
        _break = false;

        _rollRound = smallestRound;

        for (int i = 0; i < tailItemNum; i++) {
            _tailItems[i].transform.localPosition = rollItem.transform.localPosition;
        }
        int tailItemCounter = 0;

        int count = _items.Count;
        float speed = add;
        // Speeds up: the first step waits 0.5 s, and each later step waits 1/speed and then adds
        // to speed. With add 2 and maxSpeed 10 the waits are 0.5, 0.5, 0.25, 1/6 and 1/8 s; with
        // the defaults add 1 and maxSpeed 1 this loop is skipped.
        while (speed < maxSpeed) {
            if (tailItemCounter == 0) {
                // 起步
                yield return new WaitForSeconds(0.5f);
            } else {
                yield return new WaitForSeconds((1.0f / speed));
                speed += add;
            }

            if(null != colorLight)
                colorLight.Jump();
            _rollIndex = (++_rollIndex) % count;
            rollItem.transform.localPosition = _items[_rollIndex].transform.localPosition;

            tailItemCounter++;
            for (int i = 0; i < tailItemNum; i++) {
                // Tail i sits i+1 cells behind the lamp; adding count keeps the index non-negative
                // before the modulo.
                _tailItems[i].transform.localPosition = _items[((_rollIndex - 1 - i) + count) % count].transform.localPosition;
                // Tails appear one per step from the third step on: tail 0 when the counter
                // reaches 3, tail 1 at 4, and so on.
                if (tailItemCounter - 2 == i + 1 && !_tailItems[i].activeInHierarchy) {
                    _tailItems[i].SetActive(true);
                }
            }
        }
        speed = maxSpeed;
        int tempIndex = _rollIndex;
        while (true) {
            if (_break) {
                break;
            }
            yield return new WaitForSeconds((1.0f / speed));
            if(null != colorLight)
                colorLight.Jump();
            _rollIndex = (++_rollIndex) % count;
            rollItem.transform.localPosition = _items[_rollIndex].transform.localPosition;

            tailItemCounter++;
            for (int i = 0; i < tailItemNum; i++) {
                _tailItems[i].transform.localPosition = _items[((_rollIndex - 1 - i) + count) % count].transform.localPosition;
                if (tailItemCounter - 2 == i + 1 && !_tailItems[i].activeInHierarchy) {
                    _tailItems[i].SetActive(true);
                }
            }
            // After the last lap, StopRoll starts RollEnd, which sets _break before its first
            // wait, so this loop ends at its next check.
            if (tempIndex == _rollIndex && --_rollRound == 0) {
                StopRoll();
            }
        }
    }

    /// <summary>
    /// 停止转动，使其停在第一个index的格子上
    /// </summary>
    public void StopRoll() {
        if (_rollRound <= 0) {
            StartCoroutine(RollEnd(_endIndex));
        }
    }

    // 停止
    IEnumerator RollEnd(int index) {
        _break = true;

        bool beenPlayEndMusic = false;
        float speed = maxSpeed;
        int count = _items.Count;
        // Runs on at full speed until the lamp reaches the end index, taking no steps if it is
        // already there.
        while (_rollIndex != index) {
            yield return new WaitForSeconds((1.0f / speed));
            if(null != colorLight)
                colorLight.Jump();
            _rollIndex = (++_rollIndex) % count;
            rollItem.transform.localPosition = _items[_rollIndex].transform.localPosition;

            for (int i = 0; i < tailItemNum; i++) {
                _tailItems[i].transform.localPosition = _items[((_rollIndex - 1 - i) + count) % count].transform.localPosition;
            }
        }
        // Slowing lap: count steps take the lamp once round the ring and back onto the end index,
        // with speed falling by sub each step. With 10 cells sub is maxSpeed/11; six steps wait
        // 1/speed, the next three wait 0.4 s with the end sound on the first of them, and the last
        // waits 0.7 s.
        int distance = count + 1;
        float sub = speed / distance;
        while (distance > 1) {
            if (speed > 5.0f * sub) {
                // 走快些
                yield return new WaitForSeconds((1.0f / speed));
            } else if (speed > 2.0f * sub) {
                // 停下，等等
                yield return new WaitForSeconds(0.4f);
                if (!beenPlayEndMusic) {
                    PlayLuckyMachineEndMusic();
                    beenPlayEndMusic = true;
                }
            } else {
                yield return new WaitForSeconds(0.7f);
            }

            if(null != colorLight)
                colorLight.Jump();
            _rollIndex = (++_rollIndex) % count;
            rollItem.transform.localPosition = _items[_rollIndex].transform.localPosition;
            speed -= sub;
            distance--;

            for (int i = 0; i < tailItemNum; i++) {
                _tailItems[i].transform.localPosition = _items[((_rollIndex - 1 - i) + count) % count].transform.localPosition;
                // Tails hide as the lamp nears the end: tail 0 when distance drops to 3, tail 1 at
                // 6 and tail 2 at 9.
                if (distance == (i + 1) * 3 && _tailItems[i].activeInHierarchy) {
                    _tailItems[i].SetActive(false);
                }
            }
        }

        if (null != _rollEndAction) { _rollEndAction(); }

        _isRunning = false;
        UIUtil.SetUICameraTouchEnable(true, true);
    }

    /// <summary>
    /// Sounds are keyed by clip name; each later stage stops the one before it, and
    /// StopLuckyMachineMusic stops all three.
    /// </summary>
    public void PlayLuckyMachineStartMusic(System.Action musicOverCallBack) {
        MusicManager.instance.playOnceMusic("go_start", musicOverCallBack);
    }

    public void PlayLuckyMachineLoopingMusic() {
        MusicManager.instance.playLoopMusic("go_looping");
        MusicManager.instance.StopMusic("go_start");
    }

    public void PlayLuckyMachineEndMusic() {
        MusicManager.instance.playOnceMusic("go_end", null);
        MusicManager.instance.StopMusic("go_looping");
    }

    public void StopLuckyMachineMusic() {
        MusicManager.instance.StopMusic("go_start");
        MusicManager.instance.StopMusic("go_looping");
        MusicManager.instance.StopMusic("go_end");
    }


}
