/*
 * Base for task tab panels; InitPanel receives the function string and does nothing by default.
 */
using UnityEngine;

public class TaskViewChild : UIViewBase
{
    public virtual void InitPanel(string str)
    {
    }
}
