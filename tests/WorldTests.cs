/*
 * Checks mission-world behaviour, each test in a new scene. It covers objectives counted from live
 * objects, per-mission counters, template names, campaign regions and town spawns, vehicles on
 * loops and ground snapping, generated terrain, trees and roads, and the pause and radio-queue
 * helpers. Object.Destroy takes effect only at the end of a frame, so tests step EngineLoop.Frame
 * between destroying an object and checking counts.
 */
using UnityEngine;
using Xunit;

public class WorldTests {
	/// <summary>
	/// The fields are set while the object is inactive, and activation then lets the generator
	/// start up with them already in place.
	/// </summary>
	static MissionGenerator Mission(eParty bridge) {
		GameObject m = Host.Make("Mission");
		m.SetActive(false);
		MissionGenerator gen = m.AddComponent<MissionGenerator>();
		gen.townBridgeParty = bridge;
		gen.forest = Host.Make("Forest");
		gen.materials = new[] { new Material(), new Material(), new Material() };
		m.SetActive(true);
		return gen;
	}

	[Fact]
	public void TasksCompleteOrFailFromTheirCounts() {
		Host.NewScene();
		Radio.Stop();
		Host.Make("Radio").AddComponent<Radio>();
		Mission(eParty.enemy);
		Squadron sq = Host.Make("Squadron").AddComponent<Squadron>();
		// The squadron starts with two in its wave. The destroy task reads 0/2 until numInWave
		// drops to zero; then it completes and its text becomes empty.
		sq.numInWaveStart = 2;
		sq.Refresh();
		Task destroy = new Task { type = eTask.destroyEnemy, eType = eqType.fighter, squadron = sq, num = 2 };
		Assert.Equal("Destroy fighters 0/2", destroy.GetText());
		Assert.Equal(eTaskResult.none, destroy.GetResult(true));
		sq.numInWave = 0;
		Assert.Equal(eTaskResult.completed, destroy.GetResult(true));
		Assert.Equal("", destroy.GetText());

		// Six train cars with three destroyed gives 3/6 left. Losing a fourth fails the task, but
		// only when GetResult is passed true; with false it still reports none.
		GameObject[] cars = new GameObject[6];
		for (int i = 0; i < 6; i++) cars[i] = Host.Make("Car" + i).AddComponent<TrainSetup>().gameObject;
		for (int i = 0; i < 3; i++) Object.Destroy(cars[i]);
		EngineLoop.Frame(0.02f);
		Task protect = new Task { type = eTask.protectFriend, eType = eqType.train, train = true };
		Assert.Equal("Protect train 3/6", protect.GetText());
		Assert.Equal(eTaskResult.none, protect.GetResult(true));
		Object.Destroy(cars[3]);
		EngineLoop.Frame(0.02f);
		Assert.Equal(eTaskResult.none, protect.GetResult(false));
		Assert.Equal(eTaskResult.failed, protect.GetResult(true));
		Assert.Equal("A unit you had to protect was lost.", protect.GetReason());
		// Reset clears the failure. The radio lines appear only after frames pass, and the
		// protect-failure message needs more than a hundred frames.
		protect.Reset();
		Assert.Equal(eTaskResult.none, protect.GetResult(false));
		Host.Frames(2);
		Assert.Contains("Radio: objectiveFulfilled", EngineLoop.Logged);
		Host.Frames(110);
		Assert.Contains("Radio: missionFailedProtect", EngineLoop.Logged);

		// One of the two ammo-convoy trucks is destroyed, leaving 1/2.
		GameObject truck = Host.Make("Truck");
		truck.AddComponent<ConvoySetup>();
		Host.Make("Truck").AddComponent<ConvoySetup>();
		Object.Destroy(truck);
		EngineLoop.Frame(0.02f);
		Task convoy = new Task { type = eTask.destroyEnemy, eType = eqType.convoyAmmo, convoy = true };
		Assert.Equal("Destroy ammunition convoy 1/2", convoy.GetText());
		Assert.Equal(eTaskResult.none, convoy.GetResult(true));
		// Bridge and Factory counts are static and carry over between tests, so they are compared
		// with values read beforehand. The aa flag counts factories too.
		int bridges = Bridge.count, factories = Factory.count;
		Host.Make("Bridge").AddComponent<Bridge>();
		GameObject f = Host.Make("Factory");
		f.AddComponent<Factory>();
		Assert.Equal(bridges + 1, new Task { bridge = true }.GetCount());
		Assert.Equal(1, new Task { bridge = true }.GetMax());
		Assert.Equal(factories + 1, new Task { aa = true }.GetCount());
		Object.Destroy(f);
		EngineLoop.Frame(0.02f);
		Assert.Equal(factories, new Task { factory = true }.GetCount());
	}

	[Fact]
	public void EachMissionCountsItsOwnObjectivesAndTrees() {
		// Only the last scene counts. Its factory made before Mission plus the three made after
		// give a maximum of 4, and the tree list holds only that scene's single tree.
		for (int mission = 0; mission < 2; mission++) {
			Host.NewScene();
			Host.Make("Factory").AddComponent<Factory>();
			Mission(eParty.enemy);
			for (int i = 0; i < 2 + mission; i++) Host.Make("Factory").AddComponent<Factory>();
			Host.Make("Tree").AddComponent<TownTree>();
			EngineLoop.Frame(0.02f);
		}
		Assert.Equal(4, new Task { factory = true }.GetMax());
		Assert.Single(ForestGenerator.trees);
	}

	[Fact]
	public void TaskTemplateTexts() {
		Host.NewScene();
		TaskTemplate t = Host.Make("T").AddComponent<TaskTemplate>();
		t.type = eTask.destroyEnemy;
		t.eType = eqType.tank;
		t.num = 4;
		t.waves = 2;
		// The object name is built from task, target, count and waves. A carrier target leaves out
		// the count and the waves.
		t.UpdateName();
		Assert.Equal("Destroy tanks 4 x 2", t.name);
		Assert.True(t.IsOffensive());
		t.eType = eqType.carrier;
		t.UpdateName();
		Assert.Equal("Destroy carrier", t.name);
		t.type = eTask.ignoreFriend;
		Assert.Equal("", t.GetText());
		// This returns a one-letter code that depends on both the task and the target, or an empty
		// string where none applies.
		Assert.Equal("L", TaskTemplate.GetTaskGeneral(eTask.destroyEnemy, eqType.bridge));
		Assert.Equal("D", TaskTemplate.GetTaskGeneral(eTask.protectFriend, eqType.baloon));
		Assert.Equal("A", TaskTemplate.GetTaskGeneral(eTask.destroyEnemy, eqType.baloon));
		Assert.Equal("", TaskTemplate.GetTaskGeneral(eTask.protectFriend, eqType.truck));
		Assert.Equal(3, TaskTemplate.GetSymbol(eqType.townAA));
		Assert.Equal(0, TaskTemplate.GetSymbol(eqType.ourBase));
	}

	[Fact]
	public void CampaignCountriesAndTown() {
		Host.NewScene();
		PlayerPrefs.DeleteAll();
		NationCampaign nc = Host.Make("Campaign").AddComponent<NationCampaign>();
		// There are two defend regions and one attack region, with IDs 10 to 12. An unknown ID
		// falls back to the first defend region, 10.
		nc.defendRegions = new GameObject[2];
		nc.attackRegions = new GameObject[1];
		for (int i = 0; i < 3; i++) {
			GameObject r = Host.Make("Region" + i);
			r.AddComponent<Country>().countryID = i + 10;
			if (i < 2) nc.defendRegions[i] = r; else nc.attackRegions[0] = r;
		}
		Assert.Equal(12, nc.GetAttackCountry().countryID);
		Assert.Equal(11, nc.GetCountryByID(11).countryID);
		Assert.Equal(10, nc.GetCountryByID(99).countryID);
		Assert.Equal(2, nc.GetProtectCountries().Length);

		Mission(eParty.enemy);
		// The army's only unit is a truck with a Hull. The truck spot should spawn a track vehicle
		// from it that is enemy and an objective, gets a Factory because addFactory is set, and
		// runs on the given track. The spot object itself is destroyed.
		GameObject army = Host.Make("Army");
		army.SetActive(false);
		GameObject truck = Host.Make("ger_truck");
		truck.AddComponent<Hull>();
		army.AddComponent<ArmyManager>().units = new[] { truck };
		army.SetActive(true);
		Track track = Host.Make("Track").AddComponent<Track>();
		track.point = new[] { Host.Make("N0").transform };
		GameObject spot = Host.Make("TownVehicle");
		spot.transform.position = new Vector3(5, 0, 5);
		TownVehicle tv = spot.AddComponent<TownVehicle>();
		tv.type = eqType.truck;
		tv.addFactory = true;
		tv.track = track;
		Host.Frames(5);
		Assert.True(spot == null);
		Hull spawned = System.Array.Find((Hull[])Object.FindObjectsOfType(typeof(Hull)), h => h.GetComponent<TrackVehicle>() != null);
		Assert.Equal(eParty.enemy, spawned.party);
		Assert.True(spawned.isObjective);
		Assert.NotNull(spawned.GetComponent<Factory>());
		Assert.Same(track, spawned.GetComponent<TrackVehicle>().track);

		// A 0% chance keeps its object and 100% removes it. A TownTree removes itself but stores
		// its position in ForestGenerator.trees.
		GameObject keep = Host.Make("Keep"), gone = Host.Make("Gone");
		keep.SetActive(false);
		gone.SetActive(false);
		keep.AddComponent<RandomDelete>().deleteChancePercent = 0;
		gone.AddComponent<RandomDelete>().deleteChancePercent = 100;
		keep.SetActive(true);
		gone.SetActive(true);
		GameObject tree = Host.Make("Tree");
		tree.transform.position = new Vector3(7, 0, 7);
		tree.AddComponent<TownTree>();
		GameObject siren = Host.Make("Siren");
		AudioSource audio = siren.AddComponent<AudioSource>();
		audio.volume = 0.5f;
		siren.AddComponent<TownSiren>();
		// The siren plays under the initial settings. Loading the saved settings string stops it
		// on the next frame, and the final Init restores the defaults for later tests.
		MUI_data.Init();
		Host.Frames(2);
		Assert.True(keep != null && gone == null && tree == null);
		Assert.Contains(new Vector3(7, 0, 7), ForestGenerator.trees);
		Assert.True(audio.isPlaying);
		PlayerPrefs.SetString("MUI_data", "0|0|1");
		MUI_data.Load();
		EngineLoop.Frame(0.02f);
		Assert.False(audio.isPlaying);
		MUI_data.Init();
	}

	[Fact]
	public void VehiclesFollowTheirLoopAndStickToGround() {
		Host.NewScene();
		Track track = Host.Make("Track").AddComponent<Track>();
		TrackBoat lane = Host.Make("Lane").AddComponent<TrackBoat>();
		// The track forms a square loop of four corners, and the lane uses the same corners ten
		// times further out.
		Vector3[] corners = { new Vector3(0, 0, 100), new Vector3(100, 0, 100), new Vector3(100, 0, 0), new Vector3(0, 0, 0) };
		track.point = new Transform[4];
		lane.point = new Transform[4];
		for (int i = 0; i < 4; i++) {
			track.point[i] = Host.Make("N" + i).transform;
			track.point[i].position = corners[i];
			lane.point[i] = Host.Make("W" + i).transform;
			lane.point[i].position = corners[i] * 10;
		}
		TrackVehicle car = Host.Make("Car").AddComponent<TrackVehicle>();
		TrackVehicleBoat boat = Host.Make("Boat").AddComponent<TrackVehicleBoat>();
		// After one frame the car sits at the first node, the boat has picked up the lane, and the
		// first node's object is inactive.
		EngineLoop.Frame(0.02f);
		Assert.Same(track.point[0], car.node);
		Assert.Same(lane, boat.track);
		Assert.False(track.point[0].gameObject.activeSelf);
		// After 1000 frames the car has moved to another node and to positive x, and the boat is
		// more than 10 units from the origin.
		Host.Frames(1000);
		Assert.NotSame(track.point[0], car.node);
		Assert.True(car.transform.position.x > 0);
		Assert.True(boat.transform.position.sqrMagnitude > 100);

		// A single triangle at height 5 sits on layer 10. The house above it lands at 5, the
		// object far outside it drops to -100, and the object with boat set goes to 0.
		GameObject ground = Host.Make("Ground");
		ground.layer = 10;
		Mesh m = new Mesh();
		m.vertices = new[] { new Vector3(-50, 5, -50), new Vector3(-50, 5, 50), new Vector3(50, 5, 0) };
		m.triangles = new[] { 0, 1, 2 };
		ground.AddComponent<MeshCollider>().sharedMesh = m;
		GameObject house = Host.Make("House"), ship = Host.Make("Ship"), lost = Host.Make("Lost");
		house.transform.position = new Vector3(0, 50, 0);
		lost.transform.position = new Vector3(500, 50, 0);
		ship.transform.position = new Vector3(0, 50, 0);
		house.AddComponent<StickToGround>();
		lost.AddComponent<StickToGround>();
		ship.AddComponent<StickToGround>().boat = true;
		Host.Frames(4);
		Assert.Equal(5f, house.transform.position.y, 3);
		Assert.Equal(-100f, lost.transform.position.y);
		Assert.Equal(0f, ship.transform.position.y);
	}

	[Fact]
	public void TerrainTreesAndRoads() {
		Host.NewScene();
		// A fixed seed makes the generated terrain and trees repeat from run to run.
		Random.HostSeed(5);
		Mission(eParty.enemy);
		// Red is 0.3 everywhere except a peak of 1 at the centre, green is 0.2, and blue is 1 on
		// rows above 20.
		Texture2D hmap = new Texture2D(32, 32);
		for (int x = 0; x < 32; x++)
			for (int y = 0; y < 32; y++)
				hmap.SetPixel(x, y, new Color(x == 16 && y == 16 ? 1f : 0.3f, 0.2f, y > 20 ? 1f : 0f, 1));
		GameObject land = Host.Make("Terrain");
		land.SetActive(false);
		land.AddComponent<MeshFilter>();
		land.AddComponent<MeshCollider>();
		land.AddComponent<Renderer>().sharedMaterials = new[] { new Material(), new Material(), new Material() };
		TerrainGen4 gen = land.AddComponent<TerrainGen4>();
		gen.hmap = hmap;
		land.SetActive(true);
		// The list is cleared before frames pass, so trees found afterwards come from terrain
		// generation.
		ForestGenerator.trees.Clear();
		Host.Frames(3);
		Mesh mesh = land.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(3, mesh.subMeshCount);
		// The terrain has three submeshes, more than 32 triangles, a collider sharing its mesh and
		// a height above 300. A ray from above must hit that collider.
		Assert.True(gen.trianglesCount > 32);
		Assert.Same(mesh, land.GetComponent<MeshCollider>().sharedMesh);
		Assert.True(TerrainGen4.maxH > 300);
		Assert.NotEmpty(ForestGenerator.trees);
		Assert.Contains(mesh.colors, c => c.r == 1f && c.g == 1f);
		RaycastHit hit;
		Assert.True(Physics.Raycast(new Vector3(0, 990, 0), -Vector3.up, out hit, 1000, -1));

		TreeGenerator tg = Host.Make("Tree").AddComponent<TreeGenerator>();
		tg.gameObject.AddComponent<MeshFilter>();
		// Light is constant at 1 and shadow at 0. With at most 20 leaves, every UV x stays between
		// 0 and 1.
		tg.shape = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
		tg.fullLight = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
		tg.fullShadow = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
		tg.maxLeaves = 20;
		tg.Init();
		Assert.Contains(EngineLoop.Logged, l => l.StartsWith("Leaves generated: "));
		Assert.NotEmpty(tg.GetComponent<MeshFilter>().sharedMesh.vertices);
		Assert.All(tg.GetComponent<MeshFilter>().sharedMesh.uv, uv => Assert.InRange(uv.x, 0f, 1f));

		SplineCurve road = Host.Make("Road").AddComponent<SplineCurve>();
		Transform[] pts = new Transform[3];
		for (int i = 0; i < 3; i++) {
			pts[i] = Host.Make("P" + i).transform;
			// The three points are 230 apart in x, and the middle one is 100 out in z, all at
			// height 7. The spline sets heights to 0 and splits the first segment into 3 sectors.
			pts[i].position = new Vector3(i * 230, 7, i == 1 ? 100 : 0);
		}
		road.CalculateSpline(pts);
		Assert.Equal(0f, road.pos[1].y);
		Assert.Equal(3, road.Sectors(0));
		Assert.Equal(new Vector3(230, 0, 100), road.GetPoint(0, 1));
		// After MakeBridge the first segment is straight, so its midpoint falls halfway between
		// the first two points, at (115, 50).
		road.MakeBridge(0);
		Vector3 mid = road.GetPoint(0, 0.5f);
		Assert.Equal(115f, mid.x, 1);
		Assert.Equal(50f, mid.z, 1);
	}

	[Fact]
	public void PauseRadioQueueAndNoMergeMesh() {
		Host.NewScene();
		GameObject menu = Host.Make("PauseMenu");
		menu.SetActive(false);
		// The object stops time and turns physics transform sync on while active, and deactivating
		// it restores both.
		menu.AddComponent<PauseWhenActive>();
		menu.SetActive(true);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Physics.autoSyncTransforms);
		menu.SetActive(false);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Physics.autoSyncTransforms);
		GameObject pm = Host.Make("PauseManager");
		pm.AddComponent<PauseManager>();
		pm.SendMessage("Pause");
		Assert.Equal(0f, Time.timeScale);
		pm.SendMessage("UnPause");

		// Get returns entries in the order they were added, and an empty string once drained.
		// AddDifferent skips a message that is already queued, so the second "a" is dropped.
		RadioList q = new RadioList();
		Assert.Equal("", q.Get());
		q.Add("a");
		q.AddDifferent("b");
		q.AddDifferent("a");
		Assert.Equal("a", q.Get());
		Assert.Equal("b", q.Get());
		Assert.True(q.Empty());
		q.Add("c");
		Assert.Equal("c", q.Get());

		// NoMergeMesh renames its object to "x".
		Assert.Equal("x", Host.Make("Merge").AddComponent<NoMergeMesh>().name);
	}
}
