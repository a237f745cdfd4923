/*
 * Exercises the flight layer through a host that drives the engine loop. Each test builds
 * GameObjects by hand, attaches components, advances time with Host.Frames or EngineLoop.Frame,
 * and then checks transforms, tag texts, shader globals and the EngineLoop.Logged log. Plane is
 * the shared builder that gives every aircraft a body, a Hull with its party, and an AI pilot.
 * Base.Fresh or Host.NewScene runs first in each test, so objects from other tests don't leak in.
 * Components whose fields must be set before they wake are added to inactive objects, which are
 * activated afterward.
 */
using UnityEngine;
using Xunit;

public class FlightTests {
	/// <summary>
	/// Builds an aircraft at pos. The id is also the GameObject name, and the squad tag turns that
	/// name into the displayed type name. Callers get the Hull and AIPilot through GetComponent on
	/// the returned body.
	/// </summary>
	static PlaneBody Plane(string id, eParty party, Vector3 pos) {
		GameObject go = Host.Make(id);
		go.transform.position = pos;
		PlaneBody body = go.AddComponent<PlaneBody>();
		go.AddComponent<Hull>().party = party;
		go.AddComponent<AIPilot>();
		return body;
	}

	[Fact]
	public void SquadTagsShowPlanesAndGiveOrders() {
		Base.Fresh();
		PlaneBody me = Plane("Es__Spitfire", eParty.friend, new Vector3(0, 100, 0));
		// The wingman starts far enough out that its tag shows a distance line. Moving it to 3000
		// later makes the tag show its gun and bomb loadout instead.
		PlaneBody wing = Plane("Eb__Blenheim", eParty.friend, new Vector3(0, 100, 6500));
		wing.GetComponent<Hull>().damage = 0.3f;
		wing.gameObject.AddComponent<Cannon20mm>().ammo = 120;
		BombBay bombs = wing.gameObject.AddComponent<BombBay>();
		bombs.bombs = bombs.maxBombs = 2;
		// Only the two friendly planes are expected in the list, so this enemy must not get a tag.
		Plane("Gs__Bf109", eParty.enemy, Vector3.zero);
		PlaneSteering.SetPlane(me);
		GameObject list = Host.Make("Squad");
		GameObject tagGO = Host.Make("Tag", list.transform);
		PlaneTag tag = tagGO.AddComponent<PlaneTag>();
		tag.tn = Base.Text("N", tagGO.transform);
		tag.ts = Base.Text("S", tagGO.transform);
		tag.hp = Host.Make("Hp", tagGO.transform).AddComponent<Renderer>();
		tag.portrait = Host.Make("Portrait", tagGO.transform).AddComponent<Renderer>();
		tag.selector = Host.Make("Selector", tagGO.transform).transform;
		// PlaneTag addresses its order buttons by index, so all seven are created. Buttons 2 and 3
		// should show for a plane that carries guns and bombs, and button 3 stays hidden on the
		// player's own tag.
		tag.buttons = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			tag.buttons[i] = Host.Make("B" + i, tagGO.transform);
			tag.buttons[i].AddComponent<Renderer>();
		}
		// The Recorder collects the Click message that PressButton(5) sends to this button.
		tag.buttons[5].AddComponent<Recorder>();
		list.AddComponent<PlanesList>().planeTag = tagGO;
		// Eleven frames let PlanesList fill the list from the template tag: one tag per friendly
		// plane, with the player first.
		Host.Frames(11);
		PlaneTag[] tags = list.GetComponentsInChildren<PlaneTag>();
		Assert.Equal(2, tags.Length);
		Assert.Equal("Supermarine Spitfire (you)", tags[0].tn.text);
		Assert.Equal("Bristol Blenheim", tags[1].tn.text);
		Assert.Equal("3 km to the mission", tags[1].ts.text);
		// A Hull damage of 0.3 goes straight into the health bar's _progress shader value.
		Assert.Equal(0.3f, tags[1].hp.material.GetFloat("_progress"));
		wing.transform.position = new Vector3(0, 100, 3000);
		tags[1].UpdateColors();
		Assert.Equal("20mm: 120\nBombs: 2", tags[1].ts.text);
		Assert.True(tags[1].buttons[2].activeSelf && tags[1].buttons[3].activeSelf);
		Assert.False(tags[0].buttons[3].activeSelf);

		AIPilot ai = wing.GetComponent<AIPilot>();
		// Button 0 toggles attackPlanes. The first press turns it off and the second turns it back
		// on.
		tags[1].PressButton(0);
		Assert.False(ai.attackPlanes);
		tags[1].PressButton(0);
		Assert.True(ai.attackPlanes);
		tags[1].PressButton(3);
		// Button 3 starts a reload. Taking 12.5 s off flyReloadTime makes the tag report 47 s
		// remaining.
		ai.flyReloadTime -= 12.5f;
		tags[1].UpdateColors();
		Assert.Equal("Reloading, 47 s", tags[1].ts.text);
		// flyReload is cleared so the status text can move on to the heading-home order from
		// button 5.
		ai.flyReload = false;
		tags[1].PressButton(5);
		Assert.Equal("Heading home", tags[1].ts.text);
		// Button 4 is expected to hand player steering over to this wingman.
		tags[1].PressButton(4);
		Assert.Same(wing, PlaneSteering.GetPlane());
		Assert.Equal(new[] { "Click" }, tags[1].buttons[5].GetComponent<Recorder>().got);
		// The radio reply arrives after a delay, so 110 frames run before the log is checked.
		Host.Frames(110);
		Assert.Contains("Radio: roger", EngineLoop.Logged);
	}

	[Fact]
	public void WreckFallsFlingsPartsAndExplodes() {
		Host.NewScene();
		// Seeding the host random makes the wreck's spin and part scatter repeatable, so the sign
		// checks below hold.
		Random.HostSeed(3);
		PlaneBody body = Plane("Es__Spitfire", eParty.enemy, new Vector3(0, 40, 0));
		body.speed = 100;
		PlaneSmoke smoke = body.smoke = Host.Make("Smoke").AddComponent<PlaneSmoke>();
		smoke.fadeTime = 2;
		GameObject wreck = Host.Make("Wreck", body.transform);
		wreck.SetActive(false);
		PlaneDestroyed pd = wreck.AddComponent<PlaneDestroyed>();
		for (int i = 0; i < 6; i++) Host.Make("Part" + i, wreck.transform).transform.localPosition = new Vector3(i, 0, 0);
		// SetupWreck should find the inactive Wreck child, detach and activate it, and put it on
		// layer 8. It should also reparent the plane's smoke under the wreck and turn the wreck's
		// children into free PlanePart objects.
		Assert.True(PlaneDestroyed.SetupWreck(body));
		Assert.Null(wreck.transform.parent);
		Assert.True(wreck.activeSelf);
		Assert.Equal(8, wreck.layer);
		Assert.Same(wreck.transform, body.smoke.transform.parent);
		PlanePart[] parts = (PlanePart[])Object.FindObjectsOfType(typeof(PlanePart));
		Assert.NotEmpty(parts);
		Assert.All(parts, p => Assert.Null(p.transform.parent));
		Host.Frames(5);
		// After five frames the wreck has rolled (its z angle is positive) and moved forward along
		// z.
		Assert.True(wreck.transform.localEulerAngles.z > 0);
		Assert.True(wreck.transform.position.z > 0);
		// Up to 200 steps of 0.02 s, 4 s in all, let the wreck fall from height 40, and the loop
		// stops once it is destroyed. Unity's overloaded == reports a destroyed object as null.
		for (int i = 0; i < 200 && wreck != null; i++) EngineLoop.Frame(0.02f);
		Assert.True(wreck == null);
		Assert.All(parts, p => Assert.True(p == null));
		// The smoke is detached before the wreck goes, so it outlives the wreck.
		Assert.Null(smoke.transform.parent);
		FX_Effect[] fx = (FX_Effect[])Object.FindObjectsOfType(typeof(FX_Effect));
		// A water explosion is expected at height 0, where the wreck hit the surface.
		Assert.Contains(fx, f => f.name == "waterBigExplosion" && f.transform.position.y == 0);
		// With fadeTime 2, the smoke should be gone after these 101 frames.
		Host.Frames(101);
		Assert.True(smoke == null);
	}

	[Fact]
	public void HighWreckBlowsUpWithItsGroundEffect() {
		Host.NewScene();
		GameObject wreck = Host.Make("Wreck");
		wreck.transform.position = new Vector3(0, 100, 0);
		PlaneDestroyed pd = wreck.AddComponent<PlaneDestroyed>();
		// DelayedExplosion is started by hand. Sixty frames then pass with no collision.
		pd.StartCoroutine(pd.DelayedExplosion());
		Host.Frames(60);
		GameObject other = Host.Make("OtherWreck");
		other.layer = 8;
		// A collider on layer 8 belongs to another wreck and is ignored, so this wreck survives
		// the frame.
		pd.OnTriggerEnter(other.AddComponent<SphereCollider>());
		EngineLoop.Frame(0.02f);
		Assert.False(wreck == null);
		// A collider on the default layer sets off the blast. The wreck is 100 up, so a ground
		// explosion is expected as well, placed above height 15.
		pd.OnTriggerEnter(wreck.AddComponent<SphereCollider>());
		EngineLoop.Frame(0.02f);
		Assert.True(wreck == null);
		FX_Effect[] fx = (FX_Effect[])Object.FindObjectsOfType(typeof(FX_Effect));
		Assert.Contains(fx, f => f.name == "planeExplosion");
		Assert.Contains(fx, f => f.name == "planeGroundExplosion" && f.transform.position.y > 15);
	}

	[Fact]
	public void ScreenEffects() {
		Host.NewScene();
		PlaneBody me = Plane("Es__Spitfire", eParty.friend, Vector3.zero);
		PlaneSteering.SetPlane(me);
		GameObject cam = Host.Make("PlaneCamera");
		cam.transform.position = new Vector3(1, 2, 3);
		cam.AddComponent<PlaneCamera>();
		GameObject speed = Host.Make("Speed");
		Renderer sr = speed.AddComponent<Renderer>();
		MeshFilter mf = speed.AddComponent<MeshFilter>();
		speed.AddComponent<Speed>();
		// A throttle of 1.2 is above 1, so the speed-line mesh (150 vertices) is switched on and
		// _SpeedA gets 0.2, the amount over 1. At exactly 1 the renderer turns off.
		me.throttle = 1.2f;
		EngineLoop.Frame(0.02f);
		Assert.Equal(150, mf.sharedMesh.vertices.Length);
		Assert.True(sr.enabled);
		// The speed effect is placed at the PlaneCamera's position.
		Assert.Equal(new Vector3(1, 2, 3), speed.transform.position);
		Assert.Equal(0.2f, Shader.GetGlobalFloat("_SpeedA"), 3);
		me.throttle = 1f;
		EngineLoop.Frame(0.02f);
		Assert.False(sr.enabled);

		// On a 1920x1080 screen, rendering is expected at 1280x720 into a target texture. The
		// quad's x scale is 1280/720 × 10 = 17.78.
		Screen.HostSetScreen(1920, 1080, 450);
		GameObject sun = Host.Make("Sun");
		sun.transform.Rotate(0, 180, 0);
		GameObject weather = Host.Make("Weather");
		// Weather and ColorSetup read their fields when they wake, so they go on inactive objects
		// that are switched on after the fields are set.
		weather.SetActive(false);
		weather.AddComponent<Weather>().sunLight = sun.transform;
		weather.SetActive(true);
		GameObject quad = Host.Make("Quad");
		quad.AddComponent<Renderer>();
		GameObject csGO = Host.Make("ColorSetup");
		csGO.SetActive(false);
		ColorSetup cs = csGO.AddComponent<ColorSetup>();
		cs.quad = quad;
		cs.cam = cam.AddComponent<Camera>();
		csGO.SetActive(true);
		Assert.Equal("1280x720", ColorSetup.GetResolutionText());
		Assert.Equal(1280, cs.cam.targetTexture.width);
		Assert.Equal(17.78f, quad.transform.localScale.x, 2);
		ColorSetup.Set(3);
		Assert.Same(ColorSetup.materials[3], quad.GetComponent<Renderer>().material);
		EngineLoop.Frame(0.02f);
		Assert.Equal(2.4f, ColorSetup.materials[3].GetFloat("_gain"), 3);
		// A TestingHelper with dontUseColorSetup makes ColorSetup hide the quad and drop its
		// render texture on the next frame.
		Host.Make("Testing").AddComponent<TestingHelper>().dontUseColorSetup = true;
		EngineLoop.Frame(0.02f);
		Assert.False(quad.activeSelf);
		Assert.Null(cs.cam.targetTexture);
		// The screen is put back to 1280x720 so that later checks don't see the large screen.
		Screen.HostSetScreen(1280, 720, 96);

		GameObject flare = Host.Make("Flare");
		flare.AddComponent<SunFlare>();
		Assert.Same(flare.transform, SunFlare.t);
		cam.AddComponent<TreeCameraUpdate>();
		EngineLoop.Frame(0.02f);
		// TreeCameraUpdate publishes the camera's up vector. An unrotated camera gives y = 1.
		Assert.Equal(1f, Shader.GetGlobalVector("_CameraUp").y);
	}

	[Fact]
	public void SquadronDeploysWavesInFormation() {
		Base.Fresh();
		GameObject prefab = Host.Make("Enemy");
		prefab.AddComponent<Hull>().party = eParty.none;
		prefab.AddComponent<AIPilot>();
		GameObject area = Host.Make("Area");
		area.transform.position = new Vector3(1000, 0, 0);
		area.AddComponent<SpawnArea>().type = eSpawnArea.road;
		GameObject sqGO = Host.Make("Squadron");
		sqGO.transform.position = new Vector3(0, 300, 0);
		Squadron sq = sqGO.AddComponent<Squadron>();
		sq.prefab = prefab;
		sq.wavesStart = 2;
		sq.formation = eFormation.vee;
		sq.spread = new Vector3(40, 0, 60);
		sq.isObjective = sq.ace = true;
		sq.spawnInArea = eSpawnArea.road;
		sq.radioMsg = eRadio.readyForOrders;
		// StartSquadron should move the squadron to the road spawn area at x 1000, keep its height
		// of 300, and step back to z -200.
		sq.StartSquadron();
		Assert.Equal(new Vector3(1000, 300, -200), sqGO.transform.position);
		Host.Frames(160);
		// Three planes should be flying out of six counted. Every spawned plane should take the
		// enemy party and the objective and ace flags, even though the prefab's Hull says none.
		Assert.Equal(3, sq.GetFlyingCount());
		Assert.Equal(6, sq.GetCount());
		Hull[] hulls = (Hull[])Object.FindObjectsOfType(typeof(Hull));
		Assert.Equal(3, System.Array.FindAll(hulls, h => h.party == eParty.enemy && h.isObjective && h.GetComponent<AIPilot>().ace).Length);
		// One vee slot sits one spread step from the leader at (1000, 300, -200): 40 out in x and
		// 60 back in z.
		Assert.Contains(hulls, h => h.transform.position == new Vector3(1040, 300, -260));
		Host.Frames(500);
		Assert.Equal(3, sq.GetFlyingCount());
		// Destroying every enemy should bring in the next wave: three planes stay counted and all
		// three fly.
		foreach (Hull h in hulls) if (h.party == eParty.enemy) Object.Destroy(h.gameObject);
		Host.Frames(400);
		Assert.Equal(3, sq.GetCount());
		Assert.Equal(3, sq.GetFlyingCount());
		Assert.Contains("Radio: readyForOrders", EngineLoop.Logged);
	}
}
