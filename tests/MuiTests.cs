/*
 * Drives the MUI menu components through the host's input, frame loop, PlayerPrefs and Application
 * hooks. Most actions are reached with SendMessage("Click") on the button object, so every action
 * component there runs once per click, in the order the components were added. The press and
 * release tests instead move the host mouse and step EngineLoop.Frame, so the input code has to
 * hit a collider. Other tests cover settings persisted through MUI_data, layout setup scripts that
 * act when added or on the next frame, and text helpers. PlayerPrefs keys are deleted explicitly
 * wherever a test depends on their absence.
 */
using UnityEngine;
using Xunit;

public class MuiTests {
	[Fact]
	public void TapOnButtonPressesReleasesAndClicks() {
		Host.NewScene();
		// Host.Input sets up the input handling that turns mouse state into press, release and
		// Click messages.
		Host.Input();
		GameObject button = Host.Make("Button");
		button.AddComponent<BoxCollider>();
		Renderer r = button.AddComponent<Renderer>();
		Material normal = new Material(), pressed = new Material();
		r.material = normal;
		MUI_click_Effect effect = button.AddComponent<MUI_click_Effect>();
		effect.material = pressed;
		effect.offset2 = new Vector3(0, -0.1f, 0);
		Recorder rec = button.AddComponent<Recorder>();
		GameObject sound = Host.Make("Sound");
		AudioSource source = sound.AddComponent<AudioSource>();
		AudioClip press = new AudioClip();
		sound.AddComponent<MUI_Sound>().sounds = new[] { press };

		// 640,360 is the centre of a 1280x720 screen, where the button's box collider is hit.
		Input.HostSetMouse(new Vector3(640, 360, 0), true);
		EngineLoop.Frame(0.02f);
		// Pressing plays the first clip, scales the button to 0.95, shifts it by offset2 and swaps
		// in the pressed material.
		Assert.Same(press, source.clip);
		Assert.Equal(0.95f, button.transform.localScale.x, 3);
		Assert.Equal(-0.1f, button.transform.localPosition.y, 3);
		Assert.Same(pressed, r.material);
		// Releasing over the button restores the scale and material and sends exactly one Click.
		Input.HostSetMouse(new Vector3(640, 360, 0), false);
		EngineLoop.Frame(0.02f);
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Assert.Same(normal, r.material);
		Assert.Equal(new[] { "Click" }, rec.got);

		// Neither tap adds a click; the second comes after effect.Disable.
		Host.Tap(3, 0);
		Assert.Single(rec.got);
		effect.Disable();
		Host.Tap(0, 0);
		Assert.Single(rec.got);
	}

	[Fact]
	public void ReleaseAwayFromButtonIsNoClick() {
		Host.NewScene();
		Host.Input();
		GameObject button = Host.Make("Button");
		button.AddComponent<BoxCollider>();
		Recorder rec = button.AddComponent<Recorder>();
		Input.HostSetMouse(new Vector3(640, 360, 0), true);
		EngineLoop.Frame(0.02f);
		// Releasing at the corner, off the collider, cancels the press, so no Click is sent.
		Input.HostSetMouse(new Vector3(0, 0, 0), false);
		EngineLoop.Frame(0.02f);
		Assert.Empty(rec.got);
	}

	[Fact]
	public void ClickActionsCallTheirTargets() {
		Host.NewScene();
		Recorder target = Host.Make("Target").AddComponent<Recorder>();
		GameObject b = Host.Make("SelfNamed");
		b.AddComponent<MUI_click_CallFunction>().functionToCall = "Ping";
		// With no objectToCall set, the action logs an error that names its GameObject instead of
		// calling anything.
		b.SendMessage("Click");
		Assert.Contains("Error: SelfNamed - MUI:  no object to call", EngineLoop.Logged);
		b.GetComponent<MUI_click_CallFunction>().objectToCall = target.gameObject;
		MUI_click_CallFunction_Int i = b.AddComponent<MUI_click_CallFunction_Int>();
		// The Int variant gets its target, function and parameter by message. The expected results
		// follow the order the components were added: plain, Int, SelfName, V3.
		b.SendMessage("MUI_SetGameObject", target.gameObject);
		b.SendMessage("MUI_SetFunction", "PingArg");
		b.SendMessage("MUI_SetParam", 7);
		// SelfName passes its own GameObject's name as the argument.
		MUI_click_CallFunction_SelfName self = b.AddComponent<MUI_click_CallFunction_SelfName>();
		self.objectToCall = target.gameObject;
		self.functionToCall = "PingArg";
		MUI_click_CallFunction_V3 v3 = b.AddComponent<MUI_click_CallFunction_V3>();
		v3.objectToCall = target.gameObject;
		v3.functionToCall = "PingArg";
		v3.param = new Vector3(1, 2, 3);
		b.SendMessage("Click");
		Assert.Equal(new[] { "Ping", "Ping 7", "Ping SelfNamed", "Ping (1.0, 2.0, 3.0)" }, target.got);

		GameObject c = Host.Make("Other");
		c.AddComponent<MUI_click_CallFunction_String>();
		c.AddComponent<MUI_click_CallFunction_Object>();
		c.AddComponent<MUI_click_CallFunction_Int_OpenUrl>();
		// The setter messages reach every component on Other that has the method. The results run
		// String ("word"), then Object, then Int_OpenUrl (3), and last OpenUrl, which calls Ping
		// with no argument.
		c.SendMessage("SetObjectToCall", target.gameObject);
		c.SendMessage("SetFunctionToCall", "PingArg");
		c.SendMessage("SetParam", "word");
		c.SendMessage("MUI_SetGameObject", target.gameObject);
		c.SendMessage("MUI_SetFunction", "PingArg");
		c.SendMessage("MUI_SetParam", 3);
		c.AddComponent<MUI_click_CallFunction_OpenUrl>().objectToCall = target.gameObject;
		c.GetComponent<MUI_click_CallFunction_OpenUrl>().functionToCall = "Ping";
		target.got.Clear();
		c.SendMessage("Click");
		Assert.Equal(new[] { "Ping word", "Ping ", "Ping 3", "Ping" }, target.got);
	}

	[Fact]
	public void SceneUrlSaveSelectShowHideAndQuitActions() {
		Host.NewScene();
		GameObject b = Host.Make("B");
		b.AddComponent<MUI_click_LoadScene>().sceneName = "hangar";
		b.AddComponent<MUI_click_OpenUrl>();
		// SetUrl gives the OpenUrl action its address, which the host records as
		// Application.HostLastOpenedUrl.
		b.SendMessage("SetUrl", "https://example.invalid/help");
		b.AddComponent<MUI_click_SaveData>();
		// The saved-data key is deleted first so that HasKey proves the SaveData action wrote it.
		PlayerPrefs.DeleteKey("MUI_data");
		GameObject shown = Host.Make("Shown"), hidden = Host.Make("Hidden"), other = Host.Make("Other");
		shown.SetActive(false);
		MUI_click_ShowHideObjects sh = b.AddComponent<MUI_click_ShowHideObjects>();
		sh.objectToShow = new[] { hidden };
		sh.objectToHide = new[] { hidden };
		// SetObjectToShow adds shown to the objects to show. hidden still ends up inactive because
		// it is in the hide list.
		sh.SetObjectToShow(shown);
		MUI_click_Select select = b.AddComponent<MUI_click_Select>();
		select.target = Host.Make("Marker").transform;
		select.hideTarget = other;
		// Select moves its marker to the button's position, 0.5 nearer in z (from 3 to 2.5), and
		// hides hideTarget.
		b.transform.position = new Vector3(1, 2, 3);
		b.AddComponent<MUI_click_ApplicationQuit>();
		b.SendMessage("Click");
		Assert.Equal("https://example.invalid/help", Application.HostLastOpenedUrl);
		Assert.True(PlayerPrefs.HasKey("MUI_data"));
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
		Assert.False(other.activeSelf);
		Assert.Equal(new Vector3(1, 2, 2.5f), select.target.position);
		Assert.True(Application.HostQuitRequested);
		// The scene load takes effect on the next frame, while the other actions are checked
		// straight after Click.
		EngineLoop.Frame(0.02f);
		Assert.Equal("hangar", EngineLoop.SceneName);
	}

	[Fact]
	public void SettingsFlipSaveAndLoad() {
		Host.NewScene();
		PlayerPrefs.DeleteKey("MUI_data");
		Recorder game = Host.Make("Game").AddComponent<Recorder>();
		GameObject init = Host.Make("Init");
		init.SetActive(false);
		// MUI_Init is added while inactive so its target is set before it wakes. Activation calls
		// Ping once and leaves MUI_data at its defaults: showRightSide off and effects volume 1.
		MUI_Init mi = init.AddComponent<MUI_Init>();
		mi.objectToCall = game.gameObject;
		mi.functionToCall = "Ping";
		init.SetActive(true);
		Assert.Equal(new[] { "Ping" }, game.got);
		Assert.False(MUI_data.Get(eCheck.showRightSide));
		Assert.Equal(1f, MUI_data.GetFloat(eSlider.effectsVolume));

		GameObject box = Host.Make("Box");
		Renderer r = box.AddComponent<Renderer>();
		Material on = new Material(), off = new Material();
		r.material = on;
		MUI_Checkbox cb = box.AddComponent<MUI_Checkbox>();
		cb.materialOff = off;
		cb.objectToCall = game.gameObject;
		cb.functionToCall = "PingArg";
		GameObject onBox = Host.Make("On");
		onBox.AddComponent<Renderer>().material = on;
		MUI_CheckboxOn cbOn = onBox.AddComponent<MUI_CheckboxOn>();
		// After a frame the checkbox shows materialOff for its unchecked setting. A Click turns it
		// on, swaps to the on material and calls PingArg with True.
		EngineLoop.Frame(0.02f);
		Assert.Same(off, r.material);
		box.SendMessage("Click");
		Assert.Same(on, r.material);
		Assert.Equal("Ping True", game.got[1]);
		// MUI_CheckboxOn switches showRightSide on, which the side swap below depends on.
		cbOn.gameObject.SendMessage("Click");
		Assert.True(MUI_data.Get(eCheck.showRightSide));

		Transform hud = Host.Make("Hud").transform;
		hud.localPosition = new Vector3(2, 0, 0);
		GameObject child = Host.Make("Child", hud);
		child.transform.localPosition = new Vector3(1, 0, 0);
		child.AddComponent<TextMesh>();
		child.AddComponent<ControllerShortcutText>().shortcut = "LB";
		// With the right side on, SwitchInterfaceSides mirrors each listed transform and its
		// children in x: 2 becomes -2 and the child's 1 becomes -1.
		SwitchInterfaceSides sides = Host.Make("Sides").AddComponent<SwitchInterfaceSides>();
		sides.tran = new[] { hud };
		Host.Frames(2);
		Assert.Equal(-2f, hud.localPosition.x);
		Assert.Equal(-1f, hud.GetChild(0).localPosition.x);
		// ControllerShortcutText writes its shortcut into the TextMesh on the same object.
		Assert.Equal("LB", child.GetComponent<TextMesh>().text);

		// Save, switch, then Load brings the saved true value back. The final Switch puts the
		// stored setting back to off.
		MUI_data.Save();
		MUI_data.Switch(eCheck.showRightSide);
		Assert.True(MUI_data.CanLoad());
		MUI_data.Load();
		Assert.True(MUI_data.Get(eCheck.showRightSide));
		MUI_data.Switch(eCheck.showRightSide);
	}

	[Fact]
	public void BackKeyClicksFrontmostActiveBackButtonOnce() {
		Host.NewScene();
		Recorder[] rec = new Recorder[3];
		for (int i = 0; i < 3; i++) {
			GameObject b = Host.Make("Back" + i);
			// The back buttons sit at z -1, 0 and 1. With the first one inactive, only the active
			// button at z 0 should get Click.
			b.transform.position = new Vector3(0, 0, i - 1);
			b.AddComponent<MUI_backButton>();
			rec[i] = b.AddComponent<Recorder>();
		}
		rec[0].gameObject.SetActive(false);
		Input.HostSetKey(KeyCode.Escape, true);
		// Holding Escape for two frames and then releasing it must still produce one click.
		Host.Frames(2);
		Input.HostSetKey(KeyCode.Escape, false);
		EngineLoop.Frame(0.02f);
		Assert.Empty(rec[0].got);
		Assert.Equal(new[] { "Click" }, rec[1].got);
		Assert.Empty(rec[2].got);
	}

	[Fact]
	public void DialogAndMultipageText() {
		Host.NewScene();
		GameObject dialog = Host.Make("Dialog");
		MUI_DialogWindow w = dialog.AddComponent<MUI_DialogWindow>();
		TextMesh line = Host.Make("Text").AddComponent<TextMesh>();
		line.characterSize = 0.1f;
		// A characterSize of 0.1 with width 0.7 makes the line breaker wrap the four words onto
		// two lines.
		line.gameObject.AddComponent<MUI_setup_LineBreak>().width = 0.7f;
		w.textMesh = new[] { line };
		w.button = new[] { Host.Make("Ok") };
		w.picture = Host.Make("Picture");
		w.picture.AddComponent<Renderer>();
		dialog.SendMessage("SetText0", "one two three four");
		// There is no fourth text mesh, so SetText3 is expected to be ignored.
		dialog.SendMessage("SetText3", "ignored");
		// The zero is boxed so it travels as the message argument; C# would otherwise let a
		// literal 0 convert to an enum-typed parameter.
		dialog.SendMessage("HideButton", (object)0);
		Material pic = new Material();
		dialog.SendMessage("SetPictureMaterial", pic);
		Assert.Equal("one two\nthree four", line.text);
		Assert.False(w.button[0].activeSelf);
		Assert.Same(pic, w.picture.GetComponent<Renderer>().material);

		GameObject pages = Host.Make("Pages");
		pages.AddComponent<TextMesh>();
		// A width of 100 stops wrapping, so only the explicit newlines decide the pages.
		pages.AddComponent<MUI_setup_LineBreak>().width = 100;
		MUI_multipage_text mp = pages.AddComponent<MUI_multipage_text>();
		mp.maxLines = 2;
		mp.buttonNext = Host.Make("Next");
		mp.buttonPrev = Host.Make("Prev");
		mp.buttonClose = Host.Make("Close");
		mp.closeOnEnd = true;
		// Five lines with maxLines 2 make three pages: a/b, c/d and e. Prev is hidden on the first
		// page, and the last page shows Close instead of Next.
		mp.PrepareText("a\nb\nc\nd\ne");
		Assert.Equal("a\nb", mp.text.text);
		Assert.False(mp.buttonPrev.activeSelf);
		mp.Next();
		mp.Next();
		Assert.Equal("e", mp.text.text);
		Assert.True(mp.buttonClose.activeSelf);
		Assert.False(mp.buttonNext.activeSelf);
		mp.Prev();
		Assert.Equal("c\nd", mp.text.text);
		// With closeOnEnd set, going Next past the last page deactivates the text object.
		mp.Next();
		mp.Next();
		Assert.False(pages.activeSelf);
	}

	[Fact]
	public void TemplateTextGetsShadowWithoutSetupScripts() {
		Host.NewScene();
		GameObject button = Host.Make("Button");
		button.AddComponent<MUI_TextButtonTemplateSliced>();
		GameObject label = Host.Make("Label", button.transform);
		TextMesh tm = label.AddComponent<TextMesh>();
		tm.text = "tOk";
		label.AddComponent<Translate>();
		// After two frames Translate has turned tOk into OK and no MUI_TextButtonTemplate has been
		// added, but there is no shadow yet.
		Host.Frames(2);
		Assert.Null(button.GetComponent<MUI_TextButtonTemplate>());
		Assert.Equal("OK", tm.text);
		Assert.Equal(0, label.transform.childCount);
		// A few frames later the shadow appears as a black copy of the text, without the shadow or
		// translate scripts.
		Host.Frames(3);
		Transform shadow = label.transform.GetChild(0);
		Assert.Equal("Shadow", shadow.name);
		Assert.Equal("OK", shadow.GetComponent<TextMesh>().text);
		Assert.Equal(0f, shadow.GetComponent<TextMesh>().color.r);
		Assert.Null(shadow.GetComponent<MUI_CreateTextShadow>());
		Assert.Null(shadow.GetComponent<Translate>());

		tm.text = "Changed";
		// TextChanged updates the existing shadow in place: there is still one child, and it now
		// has the new text.
		label.SendMessage("TextChanged");
		Host.Frames(5);
		Assert.Equal(1, label.transform.childCount);
		Assert.Equal("Changed", label.transform.GetChild(0).GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ListsScrollWithinTheirRangeAndZoom() {
		Host.NewScene();
		Host.Input();
		GameObject list = Host.Make("List");
		GameObject tag = Host.Make("Tag", list.transform);
		tag.AddComponent<BoxCollider>();
		Recorder got = tag.AddComponent<Recorder>();
		list.transform.localPosition = new Vector3(1.2f, 0, 0);
		MUI_Scroll scroll = list.AddComponent<MUI_Scroll>();
		list.AddComponent<MUI_zoom>();
		scroll.SetSize(new Vector2(0, 3));
		float[] pointer = { 0, 6, -4, 2 }, stands = { 0, 3, 0, 2 };
		for (int i = 0; i < 4; i++) {
			// Pointer offsets are in units of height/10 pixels, aimed at the tag at x 1.2. The
			// list follows the pointer from the grab point, clamped to the 0..3 range from
			// SetSize: 6 gives 3, -4 gives 0, and 2 gives 2.
			Input.HostSetMouse(new Vector3(Screen.width / 2f + 1.2f * Screen.height / 10f, Screen.height / 2f + pointer[i] * Screen.height / 10f, 0), true);
			EngineLoop.Frame(0.02f);
			Assert.Equal(stands[i], list.transform.localPosition.y, 3);
		}
		Input.HostSetMouse(Input.mousePosition, false);
		EngineLoop.Frame(0.02f);
		// The pointer moved, so the release counts as a drag and the tag gets no Click.
		Assert.Empty(got.got);

		// MUI_zoom reacts to the wheel: -5 moves the list to (0.6, 1, 0). After ResetScroll, +5
		// brings it back to (1.2, 0, 0).
		Input.HostScroll(-5);
		EngineLoop.Frame(0.02f);
		Assert.Equal(new Vector3(0.6f, 1, 0), list.transform.localPosition);
		scroll.ResetScroll();
		Input.HostScroll(5);
		EngineLoop.Frame(0.02f);
		Assert.Equal(new Vector3(1.2f, 0, 0), list.transform.localPosition);
	}

	[Fact]
	public void LayoutSetupComponents() {
		Host.NewScene();
		Screen.HostSetScreen(1280, 720, 96);
		GameObject anchor = Host.Make("Anchor");
		anchor.transform.localPosition = new Vector3(3, 0, 0);
		anchor.AddComponent<Renderer>();
		// MUI_setup_Anchor acts as soon as it is added: on the 1280x720 screen it moves x from 3
		// to 4 and hides the renderer.
		anchor.AddComponent<MUI_setup_Anchor>();
		Assert.Equal(4f, anchor.transform.localPosition.x, 3);
		Assert.False(anchor.GetComponent<Renderer>().enabled);

		GameObject pulse = Host.Make("Pulse");
		pulse.AddComponent<Renderer>();
		MUI_effect_Pulse p = pulse.AddComponent<MUI_effect_Pulse>();
		p.scale = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2));
		p.time = 1;
		p.blinkFrequency = 0.05f;
		// The scale curve runs from 1 to 2 over a time of 1, and after 26 frames the scale is
		// expected halfway, at 1.5.
		Host.Frames(26);
		Assert.Equal(1.5f, pulse.transform.localScale.x, 2);
		pulse.SendMessage("StopPulse");
		// Stopping the pulse resets the scale to 1. A 0.1 s blink hides the renderer within three
		// frames and shows it again once the blink ends.
		pulse.SendMessage("StartBlinkTime", 0.1f);
		Host.Frames(3);
		Assert.False(pulse.GetComponent<Renderer>().enabled);
		Host.Frames(5);
		Assert.True(pulse.GetComponent<Renderer>().enabled);
		Assert.Equal(1f, pulse.transform.localScale.x);

		GameObject show = Host.Make("Show"), hide = Host.Make("Hide");
		MUI_setup_ShowHide sh = Host.Make("ShowHide").AddComponent<MUI_setup_ShowHide>();
		sh.objectToShow = new[] { show };
		sh.objectToHide = new[] { hide };
		// MUISetupHideAll with true deactivates both lists, the objects to show as well as the
		// objects to hide.
		sh.gameObject.SendMessage("MUISetupHideAll", true);
		EngineLoop.Frame(0.02f);
		Assert.False(show.activeSelf);
		Assert.False(hide.activeSelf);

		GameObject text = Host.Make("Text", Host.Make("Parent").transform);
		text.transform.parent.localScale = new Vector3(4, 1, 1);
		text.transform.localScale = new Vector3(1, 0.5f, 1);
		text.AddComponent<TextMesh>().color = new Color(1, 0, 0, 1);
		text.AddComponent<Renderer>().material = new Material();
		// TextScale divides out the parent's stretch: x becomes 0.5 / 4 = 0.125, so the text's
		// world x scale matches its y.
		text.AddComponent<MUI_setup_TextScale>();
		// FontColor copies the TextMesh colour into the material's _Color, so red comes through as
		// r = 1.
		text.AddComponent<MUI_setup_FontColor>();
		GameObject key = Host.Make("Offer");
		key.AddComponent<MUI_HideWhenKeyPresent>().keyID = "OfferSeen";
		// The key is set after the component is added. The object still hides on the next frame
		// because the key is checked then.
		PlayerPrefs.SetInt("OfferSeen", 1);
		GameObject corners = Host.Make("Corners");
		corners.transform.localScale = new Vector3(4, 1, 1);
		MeshFilter cf = corners.AddComponent<MeshFilter>();
		corners.AddComponent<MUI_setup_SliceCorners>();
		GameObject sides = Host.Make("Sides");
		sides.transform.localScale = new Vector3(4, 1, 1);
		sides.AddComponent<Renderer>().sharedMaterial = new Material();
		sides.GetComponent<Renderer>().sharedMaterial.mainTexture = new Texture2D(256, 64);
		MeshFilter sf = sides.AddComponent<MeshFilter>();
		// The slicers rebuild the meshes from the object's 4x stretch. The side slicer also uses
		// the 256x64 texture size, which puts vertex 1 at -0.3 against -0.45 for the corners.
		sides.AddComponent<MUI_setup_SliceSides>();
		TextMesh area = Host.Make("Area").AddComponent<TextMesh>();
		area.text = "a long line of text here";
		area.fontSize = 20;
		MUI_setup_TextArea fit = area.gameObject.AddComponent<MUI_setup_TextArea>();
		// TextArea sets characterSize to fit the text into 12 by 10, which works out to 0.5 here.
		fit.width = 12;
		fit.height = 10;
		Host.Make("Alpha").AddComponent<UI_Transparency>();
		EngineLoop.Frame(0.02f);
		Assert.Equal(0.125f, text.transform.localScale.x, 3);
		Assert.Equal(1f, text.GetComponent<Renderer>().material.GetColor("_Color").r);
		Assert.False(key.activeSelf);
		Assert.Equal(0.8f, Shader.GetGlobalFloat("_buttonAlpha"));
		Assert.Equal(-0.45f, cf.sharedMesh.vertices[1].x, 3);
		Assert.Equal(-0.3f, sf.sharedMesh.vertices[1].x, 3);
		Assert.Equal(0.5f, area.characterSize, 3);

		MUI_AutoRotation1 rot = Host.Make("Rotation").AddComponent<MUI_AutoRotation1>();
		// While portrait is not allowed, a portrait device leaves the screen in LandscapeLeft.
		// Once portrait is enabled, a LandscapeRight device is followed.
		Input.HostSetDeviceOrientation(DeviceOrientation.Portrait);
		Host.Frames(2);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		rot.portrait = true;
		EngineLoop.Frame(0.02f);
		Input.HostSetDeviceOrientation(DeviceOrientation.LandscapeRight);
		EngineLoop.Frame(0.02f);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		// The rotation object is destroyed so it no longer reacts to device orientation.
		Object.Destroy(rot.gameObject);
	}
}
