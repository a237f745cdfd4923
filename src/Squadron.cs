/*
 * Spawns waves of planes from a prefab in formation around this object. StartSquadron resets
 * counters, may move to a spawn area and starts CheckNextWave, which deploys a wave after three
 * seconds and another only once every plane of the previous wave is gone. GetCount adds unspawned
 * planes to those alive.
 */
using UnityEngine;
using System.Collections;

public class Squadron : MonoBehaviour {
	public int ID = 0;
	public GameObject prefab;
	public eParty party=eParty.enemy;
	public eObjective objective = eObjective.no;
	public int numInWaveStart = 3;
	public int wavesStart = 1;
	public int numInWave = 3;
	public int waves = 1;
	public GameObject conditionGO;
	public eFormation formation=eFormation.line;
	public Vector3 spread = new Vector3(40, 0, 60);
	public bool randomXY=false;
	public bool randomR=false;
	public bool onRoad;
	public bool isObjective;
	public eRadio radioMsg = eRadio.num;
	public eSpawnArea spawnInArea = eSpawnArea.num;
	public bool ace;
	GameObject[] planes;
	Squadron[] squadrons;
	Coroutine startSquadron;

	/// <summary>
	/// Each row, picked by (int)formation, holds nine slots as pairs: the even entry is the
	/// sideways offset, the odd one the forward offset, both scaled by spread in Deploy.
	/// </summary>
	public static int[][] aFormation = new int[][]{
		new int[]{0,0, 1,0, -1,0, 2,0, -2,0, 3,0, -3,0, 4,0, -4,0,},
		new int[]{0,0, 0,-1, 0,-2, 0,-3, 0,-4, 0,-5, 0,-6, 0,-7, 0,-8},
		new int[]{0,0, 1,-1, -1,-1, 2,-2, -2,-2, 3,-3, -3,-3, 4,-4, -4,-4},
		new int[]{0,0, 1,0, 0,1 ,1,1, -1,0, -1,1, 0,2 ,1,2, -1,2},
	};

	public void Refresh(){
		numInWave = numInWaveStart;
		waves = wavesStart;
		planes=null;
	}

	public void StartSquadron(){
		Refresh();
		var rend = GetComponent<Renderer>();
		if(rend!=null) rend.enabled=false;

		// if there is SpawnArea with proper type then use it instead squadron positions
		if(spawnInArea!=eSpawnArea.num){
			var area = SpawnArea.Get(spawnInArea);
			float height = transform.position.y;
			// With no matching area the position is unchanged; either way the original height is
			// restored.
			if(area!=null)
				transform.position = area.transform.position - transform.forward*200;
			var pos = transform.position;
			pos.y = height;
			transform.position = pos;
		}

		// Stopping an earlier loop keeps a restart from running two wave loops at once.
		if(startSquadron!=null) StopCoroutine(startSquadron);
		startSquadron = StartCoroutine(CheckNextWave());
	}

	public IEnumerator CheckNextWave(){
		yield return new WaitForSeconds(3);
		Deploy();
		yield return new WaitForSeconds(3);
		while(waves>0){
			if(GetFlyingCount()<1){
				yield return new WaitForSeconds(3);
				Deploy();
				yield return new WaitForSeconds(10);
			}
			yield return new WaitForSeconds(3);
		}
	}

	void Deploy(){
		if(waves<1) return;
		if(planes==null){
			// The array is allocated only on the first wave after Refresh; later waves reuse it
			// and send the radio message.
			planes = new GameObject[numInWave];
		}else{
			if(radioMsg!=eRadio.num){
				Radio.Message(radioMsg);
			}
		}
		if(numInWave>=aFormation[(int)formation].Length/2){
			Debug.LogError("numInWave "+numInWave+" too big");
		}
		for (int p=0; p<numInWave; p++) {
			int x = 0, y = 0;
			int pSpread = p;
			// From the tenth plane on, the last slot is reused, and both offsets grow by two per
			// extra plane: p=9 adds 2, p=10 adds 4.
			if(p*2+1>=aFormation[(int)formation].Length){
				x += p*2+1-(aFormation[(int)formation].Length-1);
				y += p*2+1-(aFormation[(int)formation].Length-1);
				pSpread = aFormation[(int)formation].Length/2-1;
			}
			x += aFormation[(int)formation][pSpread*2+1];
			y += aFormation[(int)formation][pSpread*2];
			planes[p] = Instantiate(
				prefab,
				transform.position+Vector3.up*Random.Range(-1f,1f)*spread.y+transform.forward*x*spread.z+transform.right*y*spread.x,
				transform.rotation)
				as GameObject;
			planes[p].SendMessage("SetParty", party);
			planes[p].SendMessage("SetObjective", isObjective);
			if(ace){
				planes[p].SendMessage("SetAce");
			}
			if(!onRoad) planes[p].SendMessage("DestroyRoadVechicle", SendMessageOptions.DontRequireReceiver);
			if(randomXY){
				planes[p].transform.position += new Vector3(Random.Range(-0.7f,0.7f)*spread.x,0,Random.Range(-0.7f,0.7f)*spread.z);
			}
			if(randomR){
				// The integer Range excludes 36, so the turn is 0 to 350 degrees in steps of 10.
				planes[p].transform.Rotate(0, 10*Random.Range(0,36), 0);
			}
		}
		waves--;
	}

	public int GetFlyingCount(){
		if(planes==null) return 0;
		int c=0;
		foreach(var p in planes) {
			if(p!=null) c++;
		}
		return c;
	}

	public int GetCount(){
		// With 3 per wave, 2 waves left and 1 alive, this gives 7.
		return numInWave*waves+GetFlyingCount();
	}
}
