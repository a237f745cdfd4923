/// Where cloud save runs.
public static class CloudSave_Config {
	public static string cloudSaveSceneName = "cloudSave";
}
