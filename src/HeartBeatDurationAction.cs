/*
 * While the socket is connected, sends a heartbeat once more than HeartBeatTime seconds have
 * passed since the last send.
 */
using System;
using PrireLin.Interfaces;
using PrireLin.Managers;

public class HeartBeatDurationAction : ITickObject
{
	private float _tickTime;

	private float _timeOut;

	private float _pastTime;

	private long _lastSendTime;

	public void Update()
	{
		if (SocketManager.instance.socket.Connected)
		{
			// A tick is 100 ns, so dividing by 10000 gives milliseconds; because _lastSendTime
			// starts at 0, the first connected Update sends at once.
			_pastTime = (DateTime.Now.Ticks - _lastSendTime) / 10000f;
			if (_pastTime > TimeManager.HeartBeatTime * 1000)
			{
				_lastSendTime = DateTime.Now.Ticks;
				ManagerTemplate<TimeManager>.instance.HeartBeat();
			}
		}
	}
}
