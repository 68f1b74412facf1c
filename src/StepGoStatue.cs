/*
 * Story step that shows the joystick and, every frame, points an arrow from the player toward a
 * grid cell read from the current entry's nDataEx.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class StepGoStatue : BaseStep 
{
	public GameObject nJoyArrow;
	public GameObject nGoArrow;
	MyData mData;
	public override void Play (object ob)
	{
		StoryPanel sp= ob as StoryPanel;
		mData = sp.getMyData();
		sp.ShowJoy(true);
		StartCoroutine( PlayFun() );
	}

	IEnumerator PlayFun()
	{
		while(true)
		{
			GameObject mPlayer=ManagerTemplate<PlayerManager>.instance.playerView;
			if( mPlayer!=null )
			{
				nGoArrow.transform.position = mPlayer.transform.position;
				// nDataEx holds two integers joined by '#', passed to GetCellCenter in order.
				string[] tempF=mData.nDataEx.Split('#');
				Vector3 desPos =MapSceneManager.PathGrid.GetCellCenter(int.Parse(tempF[0]),int.Parse(tempF[1]));
				
				Vector3 tempPos = desPos- nGoArrow.transform.position;
				tempPos.z = 0;
				float zRot = Vector3.Angle(new Vector3(0,1,0), -tempPos);
				if( tempPos.x<0 )
				{
					zRot = -zRot;
				}
				// A target to the right gives zRot 90, so the arrow moves 80 right and 25 up from
				// the player.
				tempPos.x = Mathf.Sin(3.14f/180*zRot)* 80;
				tempPos.y = -Mathf.Cos(3.14f/180*zRot)*80+25;
				nGoArrow.transform.localPosition+=tempPos;
				nGoArrow.transform.localEulerAngles = new Vector3( 0,0,zRot);
			}
			yield return 0;
		}

	}
}
