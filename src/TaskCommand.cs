/*
 * Turns task notifications into TaskProxy calls. Execute fetches the registered TaskProxy from the
 * facade and switches on the notification's Type. Each case unboxes the Body into the argument its
 * proxy method expects.
 */
using PrireLin;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

public class TaskCommand : SimpleCommand
{
	public static string NAME = "TaskCommand";
	public const string ACCEPT_TASK = "ACCEPT_TASK";

	public override void Execute (INotification notification)
	{
		TaskProxy taskProxy = (base.Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy);
        switch (notification.Type)
        {
            case "ACCEPT_TASK":
                    taskProxy.AcceptTask((long)notification.Body); break;

		    case "REWARD_TASK": //完成任务
                // The plain reward passes 0 as the second argument, where REWARD_TASK_SPEC passes
                // its parsed trailing digit.
                taskProxy.RewardTask((long)notification.Body, 0);break;
            case "REWARD_TASK_SPEC":
                // Body is a task id with a one-digit number appended, so "10235" gives id 1023 and
                // num 5. An empty string makes Substring throw, and a non-digit last character
                // makes byte.Parse throw.
                string bodyId = (string)notification.Body;
                long id = long.Parse(bodyId.Substring(0, bodyId.Length - 1));
                byte num = byte.Parse(bodyId.Substring(bodyId.Length - 1, 1));
                taskProxy.RewardTask(id, num);
                break;
            case "TALK_FINISH":
                Config.TaskTarget taskTarget=(Config.TaskTarget)notification.Body;
			    taskProxy.TaskFinish(taskTarget.id,taskTarget.dest);
			    break;
            case "ADD_DAILY_TASK_TIMES_REQ":
                taskProxy.AddDailyTaskTimes((int)notification.Body);
                break;
            case "ONE_KEY_FINISH_REQ":
                taskProxy.OneKeyFinish((int)notification.Body);
                break;
            case "TASK_TRANSFER_REQ":
                taskProxy.TaskTransfer((int)notification.Body);
                break;
            case "REFRESH_OFFER_TASK_COLOR":
                taskProxy.refreshOfferTask((byte)notification.Body);
                break;
		}
	}
}
