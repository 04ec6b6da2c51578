using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps returned items inactive under this object and hands them out again before cloning the prefab.
/// </summary>
public class Pool : MonoBehaviour
{
	public GameObject prefab;

	private List<GameObject> _items = new List<GameObject>();

	public T GetItem<T>()
	{
		GameObject item;
		if (_items.Count > 0)
		{
			item = _items[_items.Count - 1];
			_items.RemoveAt(_items.Count - 1);
			item.SetActive(true);
		}
		else
		{
			item = Instantiate(prefab);
		}
		return item.GetComponent<T>();
	}

	public void ReturnItem(GameObject item)
	{
		item.SetActive(false);
		item.transform.SetParent(transform);
		_items.Add(item);
	}

	public void ReturnItems(Transform container)
	{
		for (int i = container.childCount - 1; i >= 0; i--)
		{
			ReturnItem(container.GetChild(i).gameObject);
		}
	}
}
