/*
 * Lists the player's tasks of one type, Main or Sub, in a scroll view. InitPanel filters
 * TaskManager's task list by the enum value and, for Sub, drops tasks in COMPLETE_WITHOUT_MINUS
 * state. It grows a pool of cloned TaskItemInfo rows, then fills, names and shows one row per task
 * and hides the rest. The scroll view and grid are reset unless isGridNow was cleared beforehand,
 * which skips the reset for one call.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

    public class TaskDetail : TaskViewChild
    {
        public PoolViewItem pool;
        public GameObject tipsPos;
        public UIScrollView scrollView;
        public TaskItemInfo nTempTaskItemInfo;

        private List<TaskItemInfo> nTaskInfoList = new List<TaskItemInfo>();

        public TaskType taskType = TaskType.Main;

        /// <summary>
        /// Enum values are compared directly with TaskInfo.type, so they must match the server's
        /// type codes.
        /// </summary>
        public enum TaskType
        {
            Main = 1,
            Sub = 4,
        }

        private List<TaskInfo> taskListByType = new List<TaskInfo>();
        public UILabel noBranchTaskTips;

        public bool isGridNow = true;
        public override void InitPanel(string str)
        {
            taskListByType =  ManagerTemplate<TaskManager>.instance.TaskList.FindAll(e => e.type == (int)this.taskType);

            if (taskType == TaskType.Sub)
            {
                // Walks backwards so RemoveAt does not shift entries that are still to be checked.
                for (int i = taskListByType.Count - 1; i >= 0; i--)
                {
                    if (taskListByType[i].status == TaskStatus.COMPLETE_WITHOUT_MINUS)
                    {
                        taskListByType.RemoveAt(i);
                    }
                }
            }

            if (noBranchTaskTips)
            {
                noBranchTaskTips.gameObject.SetActive(taskListByType.Count == 0);
            }

            if(nTaskInfoList.Count < taskListByType.Count)
            {
                // Clones rows from the template, 123 units apart downward, until the pool holds
                // one per task; the pool never shrinks.
                ManagerTemplate<UIManager>.instance.getCloneList<TaskItemInfo>(nTempTaskItemInfo, nTempTaskItemInfo.gameObject, new UnityEngine.Vector3(0, -123, 0), 1, taskListByType.Count, nTaskInfoList);
            }

            for(int i = 0;i < nTaskInfoList.Count;i ++)
            {
                if (i < taskListByType.Count)
                {
                    nTaskInfoList[i].gameObject.SetActive(true);

					nTaskInfoList[i].tipsPlace = tipsPos;

                    nTaskInfoList[i].SetInfo(taskListByType[i]);
                    // The row's object name is set to a status rank string from nameByType.
                    nTaskInfoList[i].gameObject.name = nameByType(taskListByType[i].status);
                }
                else
                {
                    nTaskInfoList[i].gameObject.SetActive(false);
                }
            }
            
            if (nTaskInfoList.Count > 0 && this.isGridNow)
            {
                scrollView.ResetPosition();
                nTaskInfoList[0].transform.parent.GetComponent<UIGrid>().Reposition();
            }

            // Clearing isGridNow skips the reset once; it is set back to true here for the next
            // call.
            if (!this.isGridNow)
            {
                isGridNow = true;
            }
        }

        /// <summary>
        /// Maps status to a rank string: COMPLETE "0", DOING "1", NORMAL "2",
        /// COMPLETE_WITHOUT_MINUS "3", NORMAL_ALREAD_TAKE "4", and any other status "9".
        /// </summary>
        private string nameByType(int state)
        {
            string name = "9";
            switch(state)
            {
                case TaskStatus.NORMAL:

                    name = "2";

                    break;
                case TaskStatus.DOING:

                    name = "1";

                    break;
                case TaskStatus.COMPLETE:

                    name = "0";

                    break;
                case TaskStatus.NORMAL_ALREAD_TAKE:

                    name = "4";

                    break;
                case TaskStatus.COMPLETE_WITHOUT_MINUS:

                    name = "3";

                    break;
            }

            return name;
        }
    }
