/*
 * Destroys its object on enable once the color editor level reaches level.
 */
using UnityEngine;

public class RemoveIfColorEditor : MonoBehaviour
{
	public int level = 1;

	private void OnEnable()
	{
		if (Premium.GetColorEditorLevel() >= level)
		{
			Object.Destroy(gameObject);
		}
	}
}
