/*
 * Shows one reincarnation level's stat bonuses, or a max-level notice when given no config. Init
 * must run first: it finds the child labels and grid by name and hides the template label.
 * UpdateItem then either collapses the item or fills it through SetProperty, which reuses a
 * growing pool of cloned labels across calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
using PrireLin.Managers;

/// <summary>
/// 转生属性条目
/// </summary>
public class ReincarnationPropertyItem : MonoBehaviour
{
    private UILabel _txtReincarnationLevelDesc;       // 转生等级描述 [当前转生等级]
    private UILabel _txtReincarnationLevel;           // 转生等级

    private UIGrid _propertyGrid;                     // 属性列表
    private GameObject _propertyItem;                 // 属性条目

    private CfgInner _cfgInner;                        // 转生配置信息
    /// <summary>
    /// Pool of labels cloned from the template. It only grows; surplus entries are hidden rather
    /// than destroyed.
    /// </summary>
    private List<UILabel> _propertys = new List<UILabel>();     // 属性条目列表

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        _txtReincarnationLevelDesc = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtReincarnationLevelDesc");
        _txtReincarnationLevel = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtReincarnationLevel");

        _propertyGrid = UIUtil.GetChildByName<UIGrid>(this.gameObject, "itemGrid");
        _propertyItem = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtReincarnationProperty").gameObject;
        _propertyItem.SetActive(false);
    }

    /// <summary>
    /// 更新条目状态
    /// </summary>
    /// <param name="cfgInner"></param>
    public void UpdateItem(CfgInner cfgInner)
    {
        _cfgInner = cfgInner;

        // A null config means there is no such level. It is shown as max level, with the stat list
        // hidden and the level label moved to y -70.
        if (_cfgInner == null)
        {
            _propertyGrid.gameObject.SetActive(false);

            _txtReincarnationLevelDesc.gameObject.SetActive(false);
            _txtReincarnationLevel.transform.localPosition = new Vector3(0, -70);

            _txtReincarnationLevel.text = "已满级";
        }
        else
        {
            _propertyGrid.gameObject.SetActive(true);

            _txtReincarnationLevelDesc.gameObject.SetActive(true);
            _txtReincarnationLevel.transform.localPosition = new Vector3(0, 80);

            _txtReincarnationLevel.text = "（" + _cfgInner.lv + "转）";

            SetProperty();
        }
    }

    /// <summary>
    /// 设置属性条目
    /// </summary>
    private void SetProperty()
    {
        List<PropertyList> propertys = new List<PropertyList>();
        // Flat add bonuses come before pro bonuses, and this order sets the label order.
        propertys.AddRange(_cfgInner.attr.add);
        propertys.AddRange(_cfgInner.attr.pro);

        for (int i = 0; i < propertys.Count; i++)
        {
            UILabel item = null;

            // Reuses the pooled label at this index and clones the template into the grid only
            // when the pool is too short.
            if (_propertys.Count > i)
            {
                item = _propertys[i];
            }
            else
            {
                GameObject obj = GameObject.Instantiate(_propertyItem, Vector3.zero, Quaternion.identity) as GameObject;
                if (obj == null)
                    continue;

                item = obj.GetComponent<UILabel>();
                if (item == null)
                    continue;

                UIUtil.AddChild(_propertyGrid.transform, obj.transform);
                _propertys.Add(item);
            }

            item.gameObject.SetActive(true);

            string propertyName = OTManager.Get(propertys[i].propertyType);
            // NGUI colour tags show the name in one colour and the value in another, each closed
            // with [-].
            item.text = System.String.Format("[a3ced1]{0}：[-][fff8ad]{1}[-]", propertyName, propertys[i].propertyValue);
        }

        // Hides leftovers from an earlier, longer list. For example, five pooled labels and three
        // properties hides labels 3 and 4.
        for (int i = propertys.Count; i < _propertys.Count; i++)
        {
            _propertys[i].gameObject.SetActive(false);
        }

        // Lays out the grid again after labels were shown or hidden.
        _propertyGrid.Reposition();
    }
}
