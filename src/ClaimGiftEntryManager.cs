/*
 * Keeps a fixed pool of ClaimGiftEntry rows and a list of pending gift records, and fills the rows
 * in order from that list. When a row reports completion, it moves to the end of the pool and its
 * record is dropped. The free rows are then refilled and every row is snapped back to the slot
 * positions captured in Start, so the remaining rows shift up to close the gap. When no records
 * remain, the gift layer is reopened.
 */
using UnityEngine;
using System.Collections.Generic;

[NLog.NLogFilter(true)]
public class ClaimGiftEntryManager : MonoBehaviour
{
	[SerializeField] private List<ClaimGiftEntry> 	listClaimGiftEntry;
	
	private Vector3[] 								_positions;
	private	int										_indexEntry;
	
	void Start()
	{
		// Slot positions are captured once from the rows' starting places; after that, a row's
		// place in the pool decides which slot it takes.
		_positions = new Vector3[listClaimGiftEntry.Count];
		
		for (int i = 0; i < listClaimGiftEntry.Count; i++)
		{
			_positions[i] = listClaimGiftEntry[i].transform.position;
			listClaimGiftEntry[i].EventComplete += OnEntryComplete;
			listClaimGiftEntry[i].gameObject.SetActive(false);
		}
	}
	
	private List<JSONObject> _listJsonEntry = new List<JSONObject>();
	
	void OnEntryComplete(ClaimGiftEntry entry)
	{
		// Remove followed by Add moves the finished row to the end of the pool.
		listClaimGiftEntry.Remove(entry);
		listClaimGiftEntry.Add(entry);
		
		// Removal matches by reference, so refInfo must still be the object passed to SetInfo;
		// this is why Clear runs only afterwards.
		_listJsonEntry.Remove(entry.refInfo);
		
		entry.Clear();
		entry.gameObject.SetActive(false);
		
		for (int i = 0; i < listClaimGiftEntry.Count; i++)
		{
			if(i == _listJsonEntry.Count)
				break;

			if(!listClaimGiftEntry[i].refInfo.IsNull)
				continue;

			listClaimGiftEntry[i].SetInfo(_listJsonEntry[i]);
		}
		
		for (int i = listClaimGiftEntry.Count - 1; i >= 0; i--)
		{
			var e = listClaimGiftEntry[i];
			e.transform.position = _positions[i];
		}
		
		if(_listJsonEntry.Count == 0)
		{
			GameObject.FindObjectOfType<GiftCtrl>().OpenLayer();
		}
	}

	public void Init(JSONObject listEntry)
	{
		_listJsonEntry.Clear();
		for (int i = 0; i < listEntry.Count; i++)
			_listJsonEntry.Add(listEntry[i]);
		
		for (int i = 0; i < listClaimGiftEntry.Count; i++)
		{
			listClaimGiftEntry[i].gameObject.SetActive(false);
		}
		
		// Fills at most min(rows, records) rows: with 5 rows and 2 records, only rows 0 and 1 are
		// set and the rest stay inactive.
		for (int i = 0; i < listClaimGiftEntry.Count && i < _listJsonEntry.Count; i++)
		{
			listClaimGiftEntry[i].SetInfo(_listJsonEntry[i]);
			
			if(i == _listJsonEntry.Count -1)
				break;
		}
	}
}
