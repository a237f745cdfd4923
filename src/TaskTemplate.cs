/*
 * A component describing one mission goal, plus static helpers that map a task type and equipment
 * type to display text, a briefing key, a one-letter group and a symbol index. Display text and
 * object names are translated through Trl, while briefing keys and group letters are plain
 * literals. Any equipment value missing from a switch leaves the result at its starting value.
 */
using UnityEngine;

public class TaskTemplate : MonoBehaviour {
	public eTask type;
	public eqType eType;
	public int num=1;
	public int waves=1;

	public bool IsOffensive(){ return type == eTask.destroyEnemy; }

	public string GetText(){
		return GetTaskText(type, eType);
	}

	public void UpdateName(){
		gameObject.name = GetTaskText(type, eType, true);
		// Both checks rely on eqType's declared order: values after ourBase and those from cruiser
		// through convoyTanks get no count. For num 3 and waves 2, the name ends in " 3 x 2"; with
		// one wave, the multiplier is left out.
		if(eType>eqType.ourBase) return;
		if(eType>=eqType.cruiser && eType<=eqType.convoyTanks) return;
		gameObject.name += " "+num;
		if(waves>1)gameObject.name += " x "+waves;
	}

	public static string GetTaskText(eTask type, eqType eqType){
		// This overload hides ignored types, so they produce no text.
		return GetTaskText(type, eqType, false);
	}

	public static string GetTaskText(eTask type, eqType eqType, bool showIgnore){
		if(!showIgnore){
			// none and ignoreFriend give an empty string, which Task.GetText treats as no line to
			// show.
			if(type==eTask.none || type==eTask.ignoreFriend) return string.Empty;
		}
		string s;
		// none and ignoreFriend only get here when showIgnore is set, and they use untranslated
		// words; every other type except destroyEnemy reads as protect.
		if(type==eTask.none) s = "Enemy";
		else if(type==eTask.ignoreFriend) s = "Friend";
		else if(type==eTask.destroyEnemy) s = Trl.Get("tDestroy");
		else s= Trl.Get("tProtect");
		s+= " ";
		// An equipment type not listed below leaves only the verb followed by a trailing space.
		switch(eqType){
			case eqType.fighter: s+=Trl.Get("tFighters"); break;
			case eqType.hBomber: s+=Trl.Get("tBombers"); break;
			case eqType.tBomber: s+=Trl.Get("tTorpedoBombers"); break;
			case eqType.baloon: s+=Trl.Get("tBaloons"); break;
			case eqType.truck: s+=Trl.Get("tTrucks"); break;
			case eqType.tank: s+=Trl.Get("tTanks"); break;
			case eqType.static_aa: s+=Trl.Get("tAAguns"); break;
			case eqType.vehicle_aa: s+=Trl.Get("tAAvechicles"); break;
			case eqType.convoyAmmo: s+=Trl.Get("tAmmoConvoy"); break;
			case eqType.convoyFuel: s+=Trl.Get("tFuelConvoy"); break;
			case eqType.convoyTanks: s+=Trl.Get("tTanksConvoy"); break;
			case eqType.train: s+=Trl.Get("tTrain"); break;
			case eqType.trainFuel: s+=Trl.Get("tFuelTrain"); break;
			case eqType.trainAmmo: s+=Trl.Get("tAmmoTrain"); break;
			case eqType.trainTanks: s+=Trl.Get("tTanksTrain"); break;
			case eqType.boat: s+=Trl.Get("tBoat"); break;
			case eqType.cutter: s+=Trl.Get("tCutter"); break;
			case eqType.destroyer: s+=Trl.Get("tDestroyer"); break;
			case eqType.cruiser: s+=Trl.Get("tCruiser"); break;
			case eqType.carrier: s+=Trl.Get("tCarrier"); break;
			case eqType.ship: s+=Trl.Get("tShip"); break;
			case eqType.bridge: s+=Trl.Get("tBridge"); break;
			case eqType.refinery: s+=Trl.Get("tRefinery"); break;
			case eqType.storage: s+=Trl.Get("tStorage"); break;
			case eqType.fuelTank: s+=Trl.Get("tFuelTanks"); break;
			case eqType.factory: s+=Trl.Get("tAmmoFactory"); break;
			case eqType.airfield: s+=Trl.Get("tAirfield"); break;
			case eqType.townAA: s+=Trl.Get("tTownAA"); break;
			case eqType.headquaters: s+=Trl.Get("tHeadquaters"); break;
			case eqType.coalMine: s+=Trl.Get("tCoalMine"); break;
			case eqType.ourBase: s+=Trl.Get("tOurBase"); break;
		}
		return s;
	}

	public static string GetTaskBriefing(eTask type, eqType eqType){
		if(type==eTask.none || type==eTask.ignoreFriend) return string.Empty;
		string s;
		// The key is a prefix plus a fixed name: destroyEnemy with fighter gives BD_Fighters, and
		// any other active type gives BP_Fighters. Unlisted equipment returns just the prefix.
		if(type==eTask.destroyEnemy) s = "BD_";
		else s="BP_";
		switch(eqType){
			case eqType.fighter: s+="Fighters"; break;
			case eqType.hBomber: s+="Bombers"; break;
			case eqType.tBomber: s+="TorpedoBombers"; break;
			case eqType.baloon: s+="Baloons"; break;
			case eqType.truck: s+="Trucks"; break;
			case eqType.tank: s+="Tanks"; break;
			case eqType.static_aa: s+="AAguns"; break;
			case eqType.vehicle_aa: s+="AAvechicles"; break;
			case eqType.convoyAmmo: s+="AmmoConvoy"; break;
			case eqType.convoyFuel: s+="FuelConvoy"; break;
			case eqType.convoyTanks: s+="TanksConvoy"; break;
			case eqType.train: s+="Train"; break;
			case eqType.trainFuel: s+="FuelTrain"; break;
			case eqType.trainAmmo: s+="AmmoTrain"; break;
			case eqType.trainTanks: s+="TanksTrain"; break;
			case eqType.boat: s+="Boat"; break;
			case eqType.cutter: s+="Cutter"; break;
			case eqType.destroyer: s+="Destroyer"; break;
			case eqType.cruiser: s+="Cruiser"; break;
			case eqType.carrier: s+="Carrier"; break;
			case eqType.ship: s+="Ship"; break;
			case eqType.bridge: s+="Bridge"; break;
			case eqType.refinery: s+="Refinery"; break;
			case eqType.storage: s+="Storage"; break;
			case eqType.fuelTank: s+="FuelTanks"; break;
			case eqType.factory: s+="AmmoFactory"; break;
			case eqType.airfield: s+="Airfield"; break;
			case eqType.townAA: s+="TownAA"; break;
			case eqType.headquaters: s+="Headquaters"; break;
			case eqType.coalMine: s+="CoalMine"; break;
			case eqType.ourBase: s+="OurBase"; break;
		}
		return s;
	}

	public static string GetTaskGeneral(eTask type, eqType eqType){
		string s=string.Empty;
		if(type == eTask.destroyEnemy){
			// For destroy goals, aircraft and balloons map to A, ground vehicles and all
			// structures to L, and vessels to N.
			switch(eqType){
				case eqType.fighter:
				case eqType.hBomber:
				case eqType.tBomber:
				case eqType.baloon:
					s = "A";
				break;
				case eqType.tank:
				case eqType.static_aa:
				case eqType.vehicle_aa:
				case eqType.truck:
				case eqType.convoyAmmo:
				case eqType.convoyFuel:
				case eqType.convoyTanks:
				case eqType.train:
				case eqType.trainFuel:
				case eqType.trainAmmo:
				case eqType.trainTanks:
					s= "L";
				break;
				case eqType.boat:
				case eqType.cutter:
				case eqType.destroyer:
				case eqType.cruiser:
				case eqType.carrier:
				case eqType.ship:
					s= "N";
				break;
				case eqType.bridge:
				case eqType.refinery:
				case eqType.storage:
				case eqType.fuelTank:
				case eqType.factory:
				case eqType.airfield:
				case eqType.townAA:
				case eqType.headquaters:
				case eqType.coalMine:
				case eqType.ourBase:
					s= "L";
				break;
			}
		}else{
			// For all other task types, including none, ground vehicles, balloons and structures
			// map to D. Truck is not listed here, so it yields an empty string.
			switch(eqType){
				case eqType.fighter:
				case eqType.hBomber:
				case eqType.tBomber:
					s = "A";
				break;
				case eqType.tank:
				case eqType.static_aa:
				case eqType.vehicle_aa:
				case eqType.convoyAmmo:
				case eqType.convoyFuel:
				case eqType.convoyTanks:
				case eqType.train:
				case eqType.trainFuel:
				case eqType.trainAmmo:
				case eqType.trainTanks:
				case eqType.baloon:
					s= "D";
				break;
				case eqType.boat:
				case eqType.cutter:
				case eqType.destroyer:
				case eqType.cruiser:
				case eqType.carrier:
				case eqType.ship:
					s= "N";
				break;
				case eqType.bridge:
				case eqType.refinery:
				case eqType.storage:
				case eqType.fuelTank:
				case eqType.factory:
				case eqType.airfield:
				case eqType.townAA:
				case eqType.headquaters:
				case eqType.coalMine:
				case eqType.ourBase:
					s= "D";
				break;
			}
		}
		return s;
	}

	public static int GetSymbol(eqType et){
		int sym=0;
		// Sorts equipment into symbol indexes 1 to 3. Boat and cutter are set to 0 explicitly, and
		// unlisted types such as fighter, truck, vehicle_aa, coalMine and ourBase also stay at 0.
		switch(et){
			case eqType.bridge:
			case eqType.refinery:
			case eqType.storage:
			case eqType.fuelTank:
			case eqType.factory:
			case eqType.airfield:
			case eqType.headquaters:
			case eqType.destroyer:
			case eqType.cruiser:
			case eqType.carrier:
			case eqType.convoyTanks:
			case eqType.hBomber:
			case eqType.tBomber:
				sym = 1;
				break;
			case eqType.ship:
			case eqType.tank:
			case eqType.convoyAmmo:
			case eqType.convoyFuel:
			case eqType.train:
			case eqType.trainFuel:
			case eqType.trainAmmo:
			case eqType.trainTanks:
			case eqType.baloon:
				sym = 2;
				break;
			case eqType.townAA:
			case eqType.static_aa:
				sym = 3;
				break;
			case eqType.boat:
			case eqType.cutter:
				sym = 0;
				break;
		}
		return sym;
	}
}
