/*
 * At start, when createShadow is set and the object has children, adds a MUI_CreateTextShadow to
 * the first child holding a TextMesh, or logs an error with the object's full hierarchy path. The
 * component then removes itself either way. The static settings are shared by every instance and
 * subclass, and only createShadow is read here.
 */
using UnityEngine;

/// <summary>
/// MUI_TextButtonTemplate object should have child 
/// with text mesh; it will set text scale correctly,
/// font size, color
/// 
/// Text label should have scale 1
/// 
/// </summary>
public class MUI_TextButtonTemplate : MonoBehaviour {
	// make it true to create shadow
	public static bool createShadow = true;
	
	public static bool setButtonScale = true;
	public static bool setButtonQuad = true;
	public static bool setButtonMaterial = true;
	public static bool setTextScale = true;
	
	public static bool setTextColor = true;
	public static bool setTextOffsetZ = true;
	public static bool setTextSize = true;
	
	public static bool setSetupTextScale = true;
	public static bool setSetupTextArea = true;
	
	public static bool setClearRigidBody = true;
	public static bool setClearSetupSlice = true;

	public static Vector3 buttonScale = new Vector3(4, 1, 1);
	public static string buttonMaterial = 
		"Assets/Textures/UI/Testowe/UI_button_main3.mat";
	
	public static string buttonMaterialSliced = 
		"Assets/Textures/UI/Testowe/UI_button_final.mat";
		
	public static Vector3 textScale = new Vector3(1,1,1);
	public static Color textColor = new Color(1,1,1,1);
	
	public static float textOffsetZ = -0.2f;
	public static float textCharacterSize = 0.13f;
	public static int textFontSize = 33;
		
	public static float textAreaWidth = 0.9f;
	public static float textAreaHeight = 1;
	
	public static Color shadowTextColor = new Color(0, 0, 0, 1);
	public static Vector3 shadowTextOffset = new Vector3(0.03f , -0.03f , 0.1f);

	
	// Use this for initialization
	void Start () {
		// The braceless nested if puts the childCount check inside the createShadow branch, while
		// Destroy(this) below runs in every case.
		if (createShadow)
			if (transform.childCount>0)
			{
				TextMesh tMesh = GetChildTextMesh();
				if (tMesh != null)
				{
					tMesh.gameObject.AddComponent<MUI_CreateTextShadow>();
				}
				else 
				{
					string name = gameObject.name;
					// Walks up the parents, prefixing each name: an object "Play" under "Menu"
					// under "Canvas" logs "Canvas/Menu/Play".
					for (Transform t=transform.parent;
						t != null;
						t = t.parent)
						name = t.gameObject.name + "/" + name;
					Debug.LogError("TextMesh child not found - "+name);
				}
			}
		// Removes only this component, not its GameObject.
		Destroy(this);
	}
	
	/// <summary>
	/// Checks direct children only, in order, and returns the first TextMesh found. Grandchildren
	/// are not searched, and it returns null when no child has one.
	/// </summary>
	protected TextMesh GetChildTextMesh()
	{
        for (int i=0; i<transform.childCount; i++)
        {
			TextMesh tMesh = 
           		transform.GetChild(i).gameObject.GetComponent<TextMesh>();
           	if (tMesh != null)
           		return tMesh;
        }
		return null;
	}
	


	public void UpdateInEditor()
	{
	}
}
