/*
 * Switches the treasure-map UI between its not-started and started sub-views whenever the activity
 * manager raises EVENT_UPDATE_TREASURE. Awake attaches the two sub-view scripts to child objects
 * at runtime and subscribes to the event. Start wires the rule button to the rule tip and the map
 * icon background to the material source panel.
 */
using System;

using UnityEngine;

using NetProtocol;
using Config;
using PureMVC.Patterns;
using PrireLin.Managers;

public class TreasureMapView : UIViewBase {
    public UIButton ruleBtn;

    private Component _NotOpened;
    private Component _Opened;
    private TreasureMapNotOpened _scriptNotOpened;
    private TreasureMapOpened _scriptOpened;

    private void Start() {
        Pool.GetComponent<UIEventListener>(ruleBtn).onClick = OnShowRule; //温馨提示
        {
            UIButton goToSeek = UIUtil.FindFromChild<UIButton>(gameObject, "NotOpened/RemainMaps/ImgBG");
            if (null != goToSeek) {
                UIEventListener.Get(goToSeek.gameObject).onClick = OnClickMaterialGetWay;
            }
        }
    }

    private void OnClickMaterialGetWay(GameObject go) {
        _scriptNotOpened.ShowMaterialOutPut();
    }

    private void OnShowRule(GameObject obj) {
        TextTip.show(20);
    }

    private void Awake() {
        _InitReference();
        _InitListener();
    }

    private void _InitReference() {
        _NotOpened = UIUtil.GetChildByName<Component>(gameObject, "NotOpened");
        _Opened = UIUtil.GetChildByName<Component>(gameObject, "Opened");
        // The sub-view scripts are added at runtime; the click handler and UpdateInfo use these
        // references.
        _scriptNotOpened = _NotOpened.gameObject.AddComponent<TreasureMapNotOpened>();
        _scriptOpened = _Opened.gameObject.AddComponent<TreasureMapOpened>();
    }

    private void _InitListener() {
        EventManager.instance.AddEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_TREASURE", UpdateInfo);
    }

    private void OnDestroy() {
        EventManager.instance.RemoveEventListener(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_TREASURE", UpdateInfo);
    }

    public void UpdateInfo(params object[] args) {
        FindTreasureResp treasureResp = ManagerTemplate<NewActivityManager>.instance.findTreasureResp;
        // A run counts as active when a response exists and its current value is non-zero; with no
        // response, the not-started view shows.
        Boolean isOpen = treasureResp != null && treasureResp.current != 0;
        _NotOpened.gameObject.SetActive(!isOpen);
        _Opened.gameObject.SetActive(isOpen);
        // activeInHierarchy also requires every parent to be active, so a hidden panel refreshes
        // neither sub-view.
        if (_NotOpened.gameObject.activeInHierarchy) {
            _scriptNotOpened.UpdateInfo();
        }
        if (_Opened.gameObject.activeInHierarchy) {
            _scriptOpened.UpdateInfo();
        }
    }
}
