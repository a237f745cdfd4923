/*
 * Singly linked FIFO queue of strings, serializable by Unity. Add appends at head and Get removes
 * from tail, and each element's pointer leads toward newer entries.
 */
using System;
using UnityEngine;

[Serializable]
public class RadioListElement
{
	public RadioListElement pointer;
	public string data;
}

[Serializable]
public class RadioList
{
	public RadioListElement head;
	public RadioListElement tail;

	public void Add(string d)
	{
		RadioListElement el = new RadioListElement();
		el.data = d;
		if (head == null)
		{
			head = el;
			tail = el;
			el.pointer = null;
		}
		else
		{
			head.pointer = el;
			head = el;
		}
	}

	public bool Has(string d)
	{
		for (RadioListElement el = tail; el != null; el = el.pointer)
		{
			if (el.data == d)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Skips strings already queued, found by walking from oldest to newest.
	/// </summary>
	public void AddDifferent(string d)
	{
		if (Has(d))
		{
			return;
		}
		Add(d);
	}

	/// <summary>
	/// Returns the oldest entry, or an empty string when empty; removing the last one also clears
	/// head so the next Add starts fresh.
	/// </summary>
	public string Get()
	{
		if (tail == null)
		{
			return string.Empty;
		}
		RadioListElement el = tail;
		tail = tail.pointer;
		if (tail == null)
		{
			head = null;
		}
		return el.data;
	}

	public bool Empty()
	{
		return tail == null;
	}

	public void Clear()
	{
		head = null;
		tail = null;
	}
}
