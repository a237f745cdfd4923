/*
 * Holds the icon renderer and name and description text meshes for one booster-token entry.
 */
using UnityEngine;

// prefab _IAPBoosterTokenItem
public class IAPBoosterTokenItem : MonoBehaviour {
  public Renderer icon;
  public TextMesh textName;
  public TextMesh textDescription;
}
