/*
 * Keeps a static registry of up to 16 spawn areas. Each area adds itself on Awake, and Get then
 * returns a random area of the requested type. Gizmo colours mark each type in the scene view.
 */
using UnityEngine;

public class SpawnArea : MonoBehaviour {
	public eSpawnArea type;
	static SpawnArea[] areas;
	static SpawnArea[] tmpAreas;

	public void Awake () {
		Add(this);
	}

	public static void Add(SpawnArea newArea){
		if(areas==null){
			areas = new SpawnArea[16];
			tmpAreas = new SpawnArea[16];
		}
		// The first empty slot is filled; once all 16 are taken, a new area is not stored.
		for (int i=0; i<areas.Length; i++) {
			if(areas[i]==null){
				areas[i] = newArea;
				return;
			}
		}
	}

	public static SpawnArea Get(eSpawnArea type){
		if(areas==null) return null;
		int j=0;
		foreach(var a in areas){
			if(a!=null && a.type==type){
				// Matches are copied into the shared scratch array, and one of them is picked
				// uniformly; the result is null if the registry is empty or nothing matches.
				tmpAreas[j++] = a;
			}
		}
		if(j<1) return null;
		return tmpAreas[Random.Range(0,j)];
	}

	public void OnDrawGizmos () {
			if(type==eSpawnArea.town) Gizmos.color = Color.yellow;
			if(type==eSpawnArea.road) Gizmos.color = Color.white;
			if(type==eSpawnArea.water) Gizmos.color = new Color(0.5f,0.5f,1,1);
			if(type==eSpawnArea.waterEnemy) Gizmos.color = new Color(0.7f,0.5f,1,1);
			Gizmos.DrawWireCube(transform.position, transform.localScale);
	}
}
