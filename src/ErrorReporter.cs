/*
 * Collects log output through BuglyAgent's callback. Each exception is appended to errorTxt in
 * NGUI color markup for getError, and each exception also sends the latest log line to the server
 * through HttpUtil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ErrorReporter : MonoBehaviour
{
	public static ErrorReporter instance;

	string debugText = string.Empty;
	string postURL = string.Empty;
	string errorTxt = string.Empty;

	public string getError(){
		return errorTxt;
	}
	 void Awake()
	{
		instance = this;
		//注册
		BuglyAgent.RegisterLogCallback(CaptureLog);
	}

	IEnumerator SendDebugToServer()
	{
		HttpUtil.ReportError(debugText);
		yield return new WaitForSeconds(1.0f);
	}

	void CaptureLog(string condition, string stacktrace, LogType type) 
	{

		if (type == LogType.Exception){
			errorTxt += "[ff0000]报错项:" + condition + "\n[00ff00]堆栈地址:" + stacktrace + "\n";
		}
		 debugText = string.Empty + type + " " + Time.realtimeSinceStartup + " " + condition + stacktrace;
		if (type == LogType.Exception)
		{
			// StartCoroutine runs the coroutine up to its first yield at once, so the report
			// carries this call's debugText before a later log overwrites it.
			StartCoroutine(SendDebugToServer());

			if (!Application.isEditor)
			{
				SomethingReallyBadHappened();
			}
		}
	}

	void SomethingReallyBadHappened()
	{
	}
}
