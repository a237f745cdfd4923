/*
 * Runs the startup scene frame by frame. It expects the menu to load after exactly twelve frames,
 * or the cloud-save scene when the cloud-save flag is stored in PlayerPrefs. Tests share static
 * state, so parallel runs are disabled.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests {
	[Fact]
	public void StartupLoadsMenuAfterItsFrames() {
		PlayerPrefs.DeleteKey(CloudSave_Game.enabledKey);
		Program.BuildStartupScene();
		int first = Time.frameCount;
		Assert.Equal("menu", Program.RunUntilSceneLoad(100));
		Assert.Equal(12, Time.frameCount - first);
		Assert.Contains("AntiCheat initialized", EngineLoop.Logged);
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void StartupLoadsCloudSceneWhenCloudSaveIsOn() {
		PlayerPrefs.SetInt(CloudSave_Game.enabledKey, 1);
		Program.BuildStartupScene();
		Assert.Equal(CloudSave_Config.cloudSaveSceneName, Program.RunUntilSceneLoad(100));
		PlayerPrefs.DeleteKey(CloudSave_Game.enabledKey);
	}
}
