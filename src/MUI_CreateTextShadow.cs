/*
 * Gives a text object a drop shadow by cloning its whole GameObject a few frames after start, or
 * after a text change, and parenting the clone under the original. Update counts createShadowDelay
 * down and calls CreateShadow when it reaches zero. CreateShadow strips the layout, translation
 * and shadow components from the clone, then tints and offsets its TextMesh. TextChanged destroys
 * the current shadow and restarts the countdown, so the next clone copies the new text.
 */
using UnityEngine;


public class MUI_CreateTextShadow : MonoBehaviour
{
	GameObject shadowObject;
	public Color shadowColor = new Color(0 , 0 , 0, 1);
	public Vector3 shadowOffset = new Vector3(0.03f , -0.03f , 0.1f);
	
	
	
	/// <summary>
	/// -1 means idle. A value of 3 creates the shadow on the fourth Update (3, 2, 1, 0), after
	/// which the counter drops to -1 and stays there.
	/// </summary>
	int createShadowDelay = -1;
	
	void Start()
	{
		createShadowDelay = 3;
	}
	
	void Update()
	{
		if (createShadowDelay >= 0)
		{
			if (createShadowDelay == 0)
			{
				CreateShadow();		
			}
			createShadowDelay -= 1;
		}
	}
	
	public void TextChanged()
	{
		if (shadowObject)
		{
			Destroy(shadowObject);
			shadowObject = null;
		}
		
		createShadowDelay = 3;
	}
	
	void CreateShadow()
	{
		// Instantiate copies every component, this one included, so the copies below are removed;
		// otherwise the clone would start its own countdown and spawn a shadow of itself.
		GameObject newObject = (GameObject)Instantiate(gameObject ,  transform.position, transform.rotation);
		newObject.transform.parent = gameObject.transform;
		newObject.name = "Shadow";
		shadowObject = newObject;
		Component comp;
	
		comp = newObject.GetComponent<MUI_CreateTextShadow>();
		if (comp != null)
		{
			Destroy(comp);
		}
	
		comp = newObject.GetComponent<MUI_TextButtonTemplate>();
		if (comp != null)
		{
			Destroy(comp);
		}
	
		comp = newObject.GetComponent<MUI_setup_TextScale>();
		if (comp != null)
		{
			Destroy(comp);
		}
		

		comp = newObject.GetComponent<MUI_setup_TextArea>();
		if (comp != null)
		{
			Destroy(comp);
		}

		comp = newObject.GetComponent<MUI_setup_LineBreak>();
		if (comp != null)
		{
			Destroy(comp);
		}
		
		comp = newObject.GetComponent<Translate>();
		if (comp != null)
		{
			Destroy(comp);
		}

		
		TextMesh tm = newObject.GetComponent<TextMesh>();
		if (tm == null)
			return;
		// The clone is a child of the original, so unit local scale matches the parent's size and
		// shadowOffset is in the parent's local space: with the defaults it shifts 0.03 right,
		// 0.03 down and 0.1 along z.
		tm.transform.localScale = new Vector3(1,1,1);
		tm.transform.localPosition = shadowOffset;	
		tm.color = shadowColor;	
	}
	
}
