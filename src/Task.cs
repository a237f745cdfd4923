/*
 * A serializable mission goal that reads progress from global counters or a squadron, and turns it
 * into a cached result and an on-screen progress line.
 */
using UnityEngine;

[System.Serializable]
public class Task{
	public eTask type;
	public eqType eType;
	public int num;
	public Squadron squadron;
	public bool convoy;
	public bool train;
	public bool bridge;
	public bool factory;
	public bool airfield;
	public bool aa;
	
	eTaskResult result;

	public void Reset(){
		result = eTaskResult.none;
	}

	/// <summary>
	/// A decided result is kept until Reset; evaluation runs only while the result is none.
	/// </summary>
	public eTaskResult GetResult(bool evaluate){
		if(result==eTaskResult.none && evaluate){
			Evaluate();
		}
		return result;
	}
	
	public string GetReason(){
		if(type == eTask.protectFriend){
			return Trl.Get("tFailReason");
 		}
		return string.Empty;
	}
	
	public int GetCount(){
		// The first set flag wins, so train takes precedence over convoy and so on down; with no
		// flag set, the squadron's count is used.
		if(train) return TrainSetup.currentCars;
		if(convoy) return ConvoySetup.currentCars;
		if(bridge) return Bridge.count;
		if(factory || airfield) return Factory.count;
		if(aa) return Factory.count;
		if(squadron != null) return squadron.GetCount();
		return 0;
	}

	public int GetMax(){
		if(train) return TrainSetup.maxCars;
		if(convoy) return ConvoySetup.maxCars;
		if(bridge) return 1;
		if(factory || airfield) return Factory.max;
		if(aa) return Factory.max;
		return num;
	}

	void Evaluate(){
		// num is overwritten with the current maximum before judging.
		num = GetMax();
		if(		type == eTask.destroyEnemy)
			EvaluateDestroy(GetCount());
		else if(type == eTask.protectFriend)
			EvaluateProtect(GetCount());
		else
			result = eTaskResult.completed;
	}
	
	void EvaluateDestroy(int count){
		if(count>0) return;
		result = eTaskResult.completed;
		Radio.Message(eRadio.objectiveFulfilled);
	}
	
	void EvaluateProtect(int count){
		// Half of num uses integer division: with num 5, one left fails and two pass. A protect
		// goal is never marked completed here.
		if(count<num/2 || count<1) {
			result = eTaskResult.failed;
			if(MissionGenerator.IsOurBaseMission()){
				Radio.Message(eRadio.missionFailedBaseDestroyed);
			}else {
				Radio.Message(eRadio.missionFailedProtect);
			}
		}
	}

	public string GetText(){
		if(result!=eTaskResult.none) return string.Empty;
		string text = TaskTemplate.GetTaskText(type, eType);
		if(text==string.Empty) return string.Empty;
		if(type == eTask.destroyEnemy){
			// Destroy goals count what is gone: max 6 with 2 left reads 4/6.
			return text+" "+(GetMax()-GetCount())+"/"+GetMax();
		}else{
			return text+" "+(GetCount())+"/"+GetMax();
		}
	}	
}
