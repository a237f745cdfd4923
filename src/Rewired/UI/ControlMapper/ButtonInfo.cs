/*
 * Button-specific UIElementInfo with no added members, hidden from the Add Component menu.
 */
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace Rewired.UI.ControlMapper
{
	[AddComponentMenu("")]
	public class ButtonInfo : UIElementInfo
	{
	}
}
