/*
 * Shows long text one page of maxLines lines at a time. SetTextInternal optionally translates the
 * text, has the text object rewrap it through BreakNow, and splits it on newlines. ShowLines
 * renders the page starting at lineToShow and then advances lineToShow past it, so lineToShow
 * always points at the start of the next page. Next, Prev and OnEnable move that index and
 * re-render, and the close, next and prev buttons are toggled to match.
 */
using UnityEngine;

public class MUI_multipage_text : MonoBehaviour {

	
	public bool activateOnStart;
	public bool resetOnOpen		=false;
	public bool	closeOnEnd		= false;
	public bool translate		= false;
	
	public GameObject buttonClose;
	public GameObject buttonNext;
	public GameObject buttonPrev;
	public int maxLines			= 12;
	public TextMesh text;
	
	private string[] lines;
	private int lineToShow;

	public void Awake()
	{
		if (text == null)
			text = GetComponent<TextMesh>();
	}
		
	// Use this for initialization
	public void Start () 
	{
		// Paginates whatever text the mesh already holds.
		if (activateOnStart)
			SetTextInternal(text.text);
	}

	public void OnEnable()
	{
		if (resetOnOpen)
		{
			lineToShow = 0;
			if (lines != null)
				ShowLines();
		}
	}
	
	//  set text and scale it to fit in window
	public void PrepareText(string t)
	{
		if (text == null)
			text = gameObject.GetComponent<TextMesh>();
		SetTextInternal(t);
	}
	
	public void CloseNow()
	{
		gameObject.SetActive(false);
	}
	
	void SetTextInternal(string t)
	{
		
		if (buttonClose != null)
			buttonClose.SetActive(false);
		// buttonNext is required here and in ShowLines, while the close and prev buttons may be
		// left unset.
		buttonNext.SetActive(false);
		if (buttonPrev != null)
			buttonPrev.SetActive(false);

		// translate
		if (translate)
			t = Trl.Get(t);
		text.text = t;
		Quaternion quat = text.transform.rotation;
		// set zero rotation, to make linebreak script calculate correctly
		text.transform.rotation = Quaternion.identity;
		// Plain SendMessage requires a receiver, so the text object must have a BreakNow handler
		// or Unity logs an error.
		text.gameObject.SendMessage("BreakNow"); // recalculate text scale
		text.transform.rotation = quat;
		// Reads the text back because BreakNow may have inserted line breaks.
		t = text.text;
		lines = t.Split('\n');
		lineToShow = 0;
		ShowLines();

	}
	
	/// <summary>
	/// Only spaces, CR and LF count as blank; tabs and any other character count as content.
	/// </summary>
	bool IsEmpty(string line)
	{
		for (int i=0; i<line.Length; i++)
			if (line[i]!=' ' && line[i]!='\r' && line[i]!='\n')
				return false;
		return true;
	}
	
	void ShowLines()
	{
		string t = string.Empty;

		int break_ind = Mathf.Min(lines.Length, lineToShow + maxLines);
		for (int i=lineToShow; i<break_ind; i++)
		{
			// Skips blank lines at the start or end of a page so pages don't begin or end empty;
			// blank lines in the middle are kept.
			if ((i == lineToShow  || i == (break_ind-1)) && IsEmpty(lines[i]))
				continue;
			if (t.Length > 0)
				t += '\n';
		    
			t += lines[i];
		}

		// Example with maxLines 12 and 30 lines: page one shows 0-11 and sets 12, Next shows 12-23
		// and sets 24, then 24-29 and sets 36, which hides Next and shows Close.
		lineToShow += maxLines;

		text.text = t;
		buttonNext.SetActive(false);
		if (lineToShow < lines.Length)
		{
			buttonNext.SetActive(true);
		}
		else if (buttonClose != null)
		{
			buttonClose.SetActive(true);
		}
		if (buttonPrev != null)
			buttonPrev.SetActive(lineToShow > maxLines);
	}
	
	public void Next()
	{
		// Past the last page, Next closes only when closeOnEnd is set and otherwise does nothing.
		if (lineToShow < lines.Length)
		{
			ShowLines();
		}
		else if (closeOnEnd)
		{
			CloseNow();
		}
	}
	
	public void Prev()
	{
		lineToShow = Mathf.Max(lineToShow-2*maxLines, 0);
		ShowLines();
	}
}
