using UnityEngine;

/// <summary>
/// A swatch of PaintDecalList: a colour (SetPaintColor) or a texture id (SetDecal, negated for the
/// two map textures). A click paints the plane through PaintDecalList.instance, unless it is locked.
/// </summary>
public class PaintButton : MonoBehaviour {
	public Renderer icon;

	Color color;
	bool isColor;
	int decal;
	string textureName;
	bool locked;

	void SetPaintColor(Color c) {
		color = c;
		isColor = true;
		icon.material.SetColor("_Color", c);
	}

	void SetTextureName(string name) {
		textureName = name;
	}

	void SetDecal(int d) {
		decal = d;
		icon.material.mainTexture = Resources.Load("DECALS/" + textureName + Mathf.Abs(d)) as Texture;
	}

	void Locked(bool l) {
		locked = l;
	}

	void Click() {
		if (locked)
			return;
		if (isColor)
			PaintDecalList.instance.PaintColor(color);
		else
			PaintDecalList.instance.SetDecal((int)Mathf.Abs(decal));
	}
}
