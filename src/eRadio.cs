/// Radio messages; num is "no message".
public enum eRadio {
	pilotRecruited,
	pilotAssignedToPlane,
	roger,
	readyForOrders,
	objectiveFulfilled,
	missionFailedBaseDestroyed,
	missionFailedProtect,
	pilotTrained,
	planeUpgraded,
	num,
}
