/*
 * Lays out two rows of lit markers and, on each Jump, moves each row as a block to a random start
 * slot inside a track of darkNum evenly spaced slots built in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ColorLight : MonoBehaviour
{
	//间距
	public float spacingX;
	//宽度
	public int darkNum;
	//亮灯数量
	public int lightNum;

	public GameObject line_1, line_2;
	public GameObject lightObject, darkObject;

	private int _curIndex_1, _curIndex_2;
	private List<GameObject> _darkObjs_1 = new List<GameObject>();
	private List<GameObject> _lightObjs_1 = new List<GameObject>();
	private List<GameObject> _darkObjs_2 = new List<GameObject>();
	private List<GameObject> _lightObjs_2 = new List<GameObject>();
	private List<Vector3> _darkObjsPos = new List<Vector3>();
	
	private void Awake()
	{
		// With lightNum >= darkNum no slots or markers are created and the lists stay empty.
		if(lightNum < darkNum)
		{
			//预设点灯
			for (int i = 0; i < darkNum; i++)
			{
				_darkObjsPos.Add(new Vector3(i * spacingX, 0, 0));
			}

			//创建点灯
			for (int i = 0; i < lightNum; i++)
			{
				GameObject go = NGUITools.AddChild(line_1, lightObject);
				go.SetActive(true);
				go.transform.localPosition = new Vector3(i * spacingX, 0, 0);
				_lightObjs_1.Add(go);
			}

			for (int j = 0; j < lightNum; j++)
			{
				GameObject go = NGUITools.AddChild(line_2, lightObject);
				go.SetActive(true);
				go.transform.localPosition = new Vector3(j * spacingX, 0, 0);
				_lightObjs_2.Add(go);
			}

			_curIndex_1 = 0;
			_curIndex_2 = 0;
		}
	}

	public void Jump()
	{
		// This is the largest start slot that keeps the block inside the track: darkNum 10 and
		// lightNum 3 give 7, so the last marker lands on slot 9.
		int lightIndex = darkNum - lightNum;
		int tempIndex_1 = UnityEngine.Random.Range(0, lightIndex);
		// Range excludes its upper bound, so a draw equal to the stored index is swapped for
		// lightIndex, the one offset the draw never yields; the same holds for the second row.
		if(tempIndex_1 == _curIndex_1)
		{
			tempIndex_1 = lightIndex;
		}

		int tempIndex_2 = UnityEngine.Random.Range(0, lightIndex);
		if(tempIndex_2 == _curIndex_2)
		{
			tempIndex_2 = lightIndex;
		}

		for (int i = 0; i < lightNum; i++)
		{
			_lightObjs_1[i].transform.localPosition = _darkObjsPos[i + tempIndex_1];
			_lightObjs_2[i].transform.localPosition = _darkObjsPos[i + tempIndex_2];
		}
	}
}
