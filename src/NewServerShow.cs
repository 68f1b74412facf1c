/*
 * On start, shows the platform notice and adds one NewServerItem child to the grid for each
 * non-null server in the stay-open list. The grid is repositioned once, after all items are added.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using NetProtocol;

public class NewServerShow : MonoBehaviour {

	public UIGrid newServerList;
	public UILabel LabNotice;
	public GameObject newServerItem;

	void Start()
	{
		LabNotice.text = ServerInfoManager.instance.platformnotice;
		initNewServerList ();
		LabNotice.transform.parent.gameObject.GetComponent<UIPanel>().depth = 110;
	}

	void initNewServerList()
	{
		List<ServerInfo> list = ServerInfoManager.instance.GetStayOpenServerList ();
		list.ForEach (e => { createNewServerItem(e);});
		newServerList.Reposition ();
	}

	void createNewServerItem(ServerInfo info)
	{
		// Null entries in the list are skipped rather than producing an empty row.
		if (info == null) 
		{
			return;
		}
		
		GameObject go = NGUITools.AddChild (newServerList.gameObject, newServerItem);
		NewServerItem es = go.GetComponent<NewServerItem> ();
		es.setServerInfo (info);
	}
	
}
