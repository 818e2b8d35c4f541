/*
 * Test data source for a recyclable scroll rect. Awake builds _dataLength contacts named by their
 * index (0, 1, 2 and so on), then registers itself so the rect can ask for the count and fill
 * CellTest cells.
 */
using System.Collections.Generic;
using UnityEngine;
using PolyAndCode.UI;

public class RecyclableScrollerTest : MonoBehaviour,IRecyclableScrollRectDataSource
{

	private List<ContactInfoTest> _contactList = new List<ContactInfoTest>();

	[SerializeField]
	private RecyclableScrollRect _recyclableScrollRect;
	[SerializeField]
	private int _dataLength;

	void Awake()
	{
		InitData();
		_recyclableScrollRect.DataSource = this;
	}

	private void InitData()
	{
		for (int i = 0; i < _dataLength; i++)
		{
			_contactList.Add(new ContactInfoTest
			{
				Name = i + "",
			});
		}
	}

	public int GetItemCount()
	{
		return _contactList.Count;
	}

	public void SetCell(ICell cell, int index)
	{
		var item = cell as CellTest;
		item.ConfigureCell(_contactList[index], index);
	}
}
