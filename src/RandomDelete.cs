/*
 * On Awake, destroys its object unless a roll lands under (100 - deleteChancePercent) ×
 * townAADeleteMul percent.
 */
using UnityEngine;

public class RandomDelete : MonoBehaviour
{
	public int deleteChancePercent = 50;

	public void Awake()
	{
		int r = 100 - deleteChancePercent;
		r = (int)(r * MissionGenerator.townAADeleteMul);
		if (Random.Range(0, 100) >= r)
		{
			Destroy(gameObject);
		}
	}
}
