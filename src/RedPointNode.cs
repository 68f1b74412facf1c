/*
 * A node in a tree of red point hints, with a string id, children keyed by id, a parent link and a
 * list of views. A leaf gets its state from updateNum or ForceUpdateNum. update then walks up
 * through parent, and each parent becomes SHOW when any child shows. What the views see is also
 * shaped by active, which forces HIDE, and by HintType.Once, which forces SHOW until OnRead clears
 * it.
 */
using System;
using System.Collections.Generic;
public class RedPointNode
{
    public enum HintType
    {
        None = 0,
        Once = 1,
    }

    public string id;
    public HintType hintType = HintType.None;
    /// <summary>
    /// _status is the raw state; the private status getter layers active and hintType over it, so
    /// GetRedStatus can differ from what the views show.
    /// </summary>
    private int _status;
    private Dictionary<string, RedPointNode> _childNodeDic = new Dictionary<string, RedPointNode>();
    private List<IRedPointView> mRedViewList = new List<IRedPointView>();
    private bool _active = true;
    private int num = 0;
    public RedPointNode parent = null;

    /// <summary>
    /// 是否控制自己节点红点的显示隐藏
    /// </summary>
    public bool controlMySelf = false;

    public RedPointManager.RedPointNodeConditionCheck func;
    public RedPointNode(string id)
    {
        this.id = id;
    }

    /// <summary>
    /// Drops null entries, then adds view if it is not already present and gives it this node's id.
    /// The view's status is not set here, so it changes only at the next status push.
    /// </summary>
    public void AddRedPoint(IRedPointView view)
    {
        for (int i = mRedViewList.Count - 1; i >= 0; i--)
        {
            if (mRedViewList[i] == null)
            {
                mRedViewList.RemoveAt(i);
            }
        }
            if (!mRedViewList.Contains(view))
            {
                mRedViewList.Add(view);
                if (view != null)
                {
                    view.SetId(id);
                }
            }
    }

    /// <summary>
    /// Entries that are null, or whose ToString returns "null", are skipped but kept here;
    /// SetRedStatus is what removes them.
    /// </summary>
    public void SetRedHintNum(int num)
    {
        for (int i = 0; i < mRedViewList.Count; i++)
        {
            if (mRedViewList[i] != null && mRedViewList[i].ToString() != "null")
            {
                mRedViewList[i].SetHintNum(num);
            }
            else
            {
                //list中的对象已经被释放，可以不做其它处理
            }
        }
    }

    /// <summary>
    /// attent ： 这里发生过极为诡异的事情 if (mRedViewList.Contains(x)) remove它 不等做完Remove的动作 本次循环中的x 有可能已经不是红点的View而是原来List 顺序相同的地址 这一点非常不可思议 所有我就把它装入错误缓存表 最后给它统一移除
    /// </summary>
    /// <param name="status"></param>
    public void SetRedStatus(int status)
    {
       // Dead entries are collected first and removed after the loop, because removing them while
       // indexing forward would skip the entry after each removal.
       List<IRedPointView> errorList = new List<IRedPointView>();
        for (int i = 0; i < mRedViewList.Count; i++)
        {
            if (mRedViewList[i] != null && mRedViewList[i].ToString() != "null")
            {
                mRedViewList[i].status = status;
            }
            else
            {
                errorList.Add(mRedViewList[i]);
            }
        }
        for (int i = 0; i < errorList.Count;i++ )
        {
            if (mRedViewList.Contains(errorList[i]))
            {
                mRedViewList.Remove(errorList[i]);
            }
        }
    }

	/// <summary>
	/// Changing active reruns update, so the views and every ancestor recompute; setting the same
	/// value does nothing.
	/// </summary>
	public bool active
	{
		get
		{
			return _active;
		}
		set
		{
			if(_active !=  value)
			{
				_active = value;
				this.update();
			}
		}
	}

    public void RestLastView()
    {
    }

	public int GetRedStatus()
	{
		return _status;
	}

    /// <summary>
    /// Order matters: inactive wins over Once, so an inactive Once node reads HIDE. The setter
    /// stores the raw value and pushes the combined value to the views.
    /// </summary>
    private int status
    {
        get
        {
			if(!active)
			{
				return RedPointStatus.HIDE;
			}
            if (hintType == HintType.Once)
            {
                return RedPointStatus.SHOW;
            }
            return _status;
        }
        set
        {
            _status = value;
            updateViewStatus();
        }
    }
    private void updateViewStatus()
    {
        SetRedStatus(status);
    }

    /// <summary>
    /// A child with the same id is replaced and its parent link cleared. No update runs, so call
    /// update afterwards to refresh the shown state.
    /// </summary>
    public void addChildNode(RedPointNode node)
    {
        if (_childNodeDic.ContainsKey(node.id))
        {
            _childNodeDic[node.id].parent = null;
        }

        _childNodeDic[node.id] = node;
        node.parent = this;
    }

    public RedPointNode removeChildById(string id)
    {
        RedPointNode node = null;
        if (_childNodeDic.ContainsKey(id))
        {
            node = _childNodeDic[id];
            _childNodeDic.Remove(id);
            node.parent = null;
        }
        return node;
    }

    /// <summary>
    /// Depth-first search that checks this node, then the direct children by key, then each child's
    /// subtree in dictionary order, and returns the first match or null.
    /// </summary>
    public RedPointNode getNode(string c_id)
    {
        if (this.id == c_id)
        {
            return this;
        }
        if(_childNodeDic.ContainsKey(c_id))
        {
            return _childNodeDic[c_id];
        }
        RedPointNode result = null;
        foreach (var item in _childNodeDic.Values)
        {
            result = item.getNode(c_id);
            if (result != null)
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// 通过检测子节点是否需要显示红点, 来判定是否需要显示红点
    /// </summary>
    public void update()
    {
        Action showLog = () =>
            {
                foreach (var childItem in _childNodeDic.Values)
                {
                    if (childItem.status == RedPointStatus.SHOW)
                    {
                        JZLog.LogError("Child id == ["+childItem.id+"] status == [SHOW]", string.Empty);
                    }
                    else
                    {
                        JZLog.LogError("Child id == [" + childItem.id + "] status == [HIDE]", string.Empty);
                    }
                }
            };

		if (_childNodeDic.Count > 0)
		{
			int resultStatus = RedPointStatus.HIDE;

            // With controlMySelf the children are ignored: the node stays SHOW only if its own
            // combined state already shows, and otherwise becomes HIDE.
            if (!controlMySelf)
            {
                foreach (var item in _childNodeDic.Values)
                {
                    if (item.status == RedPointStatus.SHOW)
                    {
                        //如果某个子节点的状态为 需要显示, 则显示红点
                        resultStatus = RedPointStatus.SHOW;
                        break;
                    }
                }
            }

            if (controlMySelf && status == RedPointStatus.SHOW && resultStatus != RedPointStatus.SHOW)
            {
                resultStatus = RedPointStatus.SHOW;
            }

			// This overwrites _status, so a value set earlier by updateNum on a node with children
			// lasts only until its next update.
			status = resultStatus;
		}
		else
		{
			updateViewStatus();
		}
        
        // Recurses up to the root, and each ancestor rescans all of its children.
        if (parent != null) { parent.update(); }
    }

    /// <summary>
    /// Sets the state even when it is unchanged, then always stores the count and updates; a value
    /// above 0 gives SHOW and anything else gives HIDE.
    /// </summary>
    public void ForceUpdateNum(int value)
    {
        if (value > 0)
        {
            status = RedPointStatus.SHOW;
        }
        else if (value <= 0)
        {
            status = RedPointStatus.HIDE;
        }
        else
            return;
        ChangeNumHandle(value);
    }

    /// <summary>
    /// Returns early when the state would not change, so the count is not refreshed then. Example:
    /// with the raw state SHOW, a call with 3 and then one with 5 makes the second return without
    /// passing 5 to the views.
    /// </summary>
    public void updateNum(int value)
    {
        if (value > 0 && _status != RedPointStatus.SHOW)
        {
            status = RedPointStatus.SHOW;
        }
        else if (value <= 0 && _status != RedPointStatus.HIDE)
        {
            status = RedPointStatus.HIDE;
        }
        else
            return;
        ChangeNumHandle(value);
    }

    private void ChangeNumHandle(int value)
    {
        this.num = value;
        this.SetRedHintNum(num);
        this.update();
    }

    /// <summary>
    /// Returns true, and recomputes, only when the node was in Once mode.
    /// </summary>
    public bool OnRead()
    {
        if (hintType == HintType.Once)
        {
            hintType = HintType.None;
            update();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void setOnceState()
    {
        hintType = HintType.Once;
        update();
    }

}
