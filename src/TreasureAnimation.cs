/*
 * Plays a chest reward animation. The closed box tweens in and is swapped for the opened box, the
 * goods grid is revealed, then each item flies toward the player's body before the object is
 * destroyed. UpdateInfo fills the grid and starts the sequence. Either tween's finish callback
 * starts the reveal coroutine, and any USER_INPUT event destroys the object at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using NetProtocol;
using Config;
using PrireLin.Managers;

public class TreasureAnimation : MonoBehaviour {
    private Component _imgBoxClosed;
    private Component _imgBoxOpened;
    private PhalanxBox _phxGoods;
    private TweenPosition _tweenPosition;
    private TweenScale _tweenScale;

    private void Awake() {
        _imgBoxClosed = UIUtil.GetChildByName<Component>(gameObject, "imgBoxClosed");
        _imgBoxOpened = UIUtil.GetChildByName<Component>(gameObject, "imgBoxOpened");
        _phxGoods = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxGoods");
        _tweenPosition = _imgBoxClosed.GetComponent<TweenPosition>();
        _tweenScale = _imgBoxClosed.GetComponent<TweenScale>();
        EventManager.instance.AddEventListener(EventManager.instance, "USER_INPUT", _OnUserInput);
    }

    private void OnDestroy() {
        EventManager.instance.RemoveEventListener(EventManager.instance, "USER_INPUT", _OnUserInput);
    }

    public void UpdateInfo(TypeNumIsBind[] goods) {
        // Lays the grid out as one row holding every good; grid items are then matched to goods by
        // index.
        _phxGoods.Reset(1, goods.Length, goods.Length);
        for (int i = 0; i < _phxGoods.items.Count; i++) {
            CommonItemSlot slot = _phxGoods.items[i].GetComponent<CommonItemSlot>();
            slot.UpdateSlot(goods[i].type, null, false, goods[i].num);
        }
        _PopUp();
    }

    private void _PopUp() {
        // When the player's body has any y rotation, the closed box's x position is mirrored.
        if (PlayerManager.PlayerView.body.transform.localRotation.y != 0) {
            Vector3 org = _imgBoxClosed.transform.localPosition;
            _imgBoxClosed.transform.localPosition = new Vector3(-org.x, org.y, 0);
        }
        // Only the scale tween is started here, but both tweens have ShowOpenedBox as their finish
        // callback.
        _tweenPosition.SetOnFinished(ShowOpenedBox);
        _tweenScale.SetOnFinished(ShowOpenedBox);
        _tweenScale.PlayForward();
    }

    public void ShowOpenedBox() {
        StartCoroutine(ShowGoods());
    }

    private IEnumerator ShowGoods() {
        // Waits 0.5 s before swapping boxes, 0.5 s more before the goods appear, and 0.8 s before
        // they start flying.
        yield return new WaitForSeconds(0.5f);
        // The opened box and goods grid take the closed box's current position, including any
        // mirroring done in _PopUp.
        _imgBoxOpened.transform.localPosition = _imgBoxClosed.transform.localPosition;
        _phxGoods.transform.localPosition = _imgBoxClosed.transform.localPosition;
        _imgBoxClosed.gameObject.SetActive(false);
        _imgBoxOpened.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        _phxGoods.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        yield return StartCoroutine(GoodsFly());
    }

    private IEnumerator GoodsFly() {
        yield return 0;
        for (int i = 0; i < _phxGoods.items.Count; i++) {
            TweenPosition tweenPos = _phxGoods.items[i].GetComponent<TweenPosition>();
            TweenScale tweenScale = _phxGoods.items[i].GetComponent<TweenScale>();
            tweenPos.worldSpace = true;
            tweenPos.from = _phxGoods.items[i].transform.position;
            // The target is just below the player's body in world space, which is why worldSpace
            // is set before from and to.
            tweenPos.to = PlayerManager.PlayerView.body.transform.position - new Vector3(0, 0.05f, 0);
            // Only the last item's tween closes the animation. Items start 0.3 s apart, so with
            // four items the last starts 0.9 s after the first.
            if (i == _phxGoods.items.Count - 1) {
                tweenPos.AddOnFinished(Close);
            }
            tweenPos.PlayForward();
            tweenScale.PlayForward();
            yield return new WaitForSeconds(0.3f);
        }
    }

    private void _OnUserInput(params object[] args) {
        Close();
    }

    public void Close() {
        UnityEngine.Object.Destroy(gameObject);
    }
}
