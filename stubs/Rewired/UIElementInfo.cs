// Stand-in for the input asset's base class of its UI element infos: a MonoBehaviour with nothing else.
using UnityEngine;

namespace Rewired.UI.ControlMapper {
	public class UIElementInfo : MonoBehaviour { }
}
