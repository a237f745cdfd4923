/// The plane an IAP item grants.
public class IAPPlaneInfo {
	public string prefabID;
	public eNation nation;
	public int addSilver;

	public IAPPlaneInfo(string prefabID, eNation nation, int addSilver) {
		this.prefabID = prefabID;
		this.nation = nation;
		this.addSilver = addSilver;
	}
}
