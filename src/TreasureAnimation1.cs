/*
 * Shows a row of reward goods centred on the grid's starting position. It destroys itself when
 * Close is called or on any USER_INPUT event.
 */
using System;

using UnityEngine;

using NetProtocol;
using Config;
using PrireLin.Managers;

public class TreasureAnimation1 : MonoBehaviour {
    private PhalanxBox _phxGoods;
    private Vector3 _originalPos;

    private void Awake() {
        _InitReference();
        _InitListener();
    }

    private void _InitReference() {
        _phxGoods = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxGoods");
        // The grid's start position is captured once, so repeated UpdateInfo calls centre from the
        // same point instead of drifting.
        _originalPos = _phxGoods.transform.localPosition;
    }

    private void _InitListener() {
        EventManager.instance.AddEventListener(EventManager.instance, "USER_INPUT", _OnUserInput);
    }

    private void OnDestroy() {
        EventManager.instance.RemoveEventListener(EventManager.instance, "USER_INPUT", _OnUserInput);
    }

    public void UpdateInfo(TypeNumIsBind[] goods) {
        _phxGoods.Reset(1, goods.Length, goods.Length);
        for (int i = 0; i < _phxGoods.items.Count; i++) {
            CommonItemSlot slot = _phxGoods.items[i].GetComponent<CommonItemSlot>();
            slot.UpdateSlot(goods[i].type, null, false, goods[i].num);
        }
        if (_phxGoods.items.Count > 0) {
            Vector3 pos = _originalPos;
            // Shifts the row left by half its span; with three items and an x spacing of 100, the
            // grid moves (3 - 1) / 2 * 100 = 100 units left.
            pos.x -= (_phxGoods.items.Count - 1) / 2f * _phxGoods.m_Spacing.x;
            _phxGoods.transform.localPosition = pos;
        }
    }

    private void _OnUserInput(params object[] args) {
        Close();
    }

    public void Close() {
        UnityEngine.Object.Destroy(gameObject);
    }
}
