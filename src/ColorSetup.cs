/*
 * Renders one or two cameras into a shared off-screen texture and shows it on a full-screen quad
 * through one of nine color-style materials. When TestingHelper switches the effect off, the
 * cameras render straight to the screen instead. Change rebuilds the texture and camera targets,
 * and Update calls it again whenever the checksum of enabled flag and screen size differs; Update
 * also retunes the material gain every frame. The static members work through the last enabled
 * instance, so OnEnable must have run before Set or Change is called.
 */
using UnityEngine;

public class ColorSetup : MonoBehaviour
{
	public static Material[] materials;
	public static int colorStyle;
	public GameObject quad;
	public Camera cam;
	public Camera cam2;
	public float resolution = -1f;
	public static ColorSetup instance;
	private Renderer quadr;
	private static RenderTexture renderTexture = null;
	private int currentSettingsChecksum;

	public void Awake()
	{
		quadr = quad.GetComponent<Renderer>();
	}

	public void OnEnable()
	{
		instance = this;
		resolution = -1f;
		quad.SetActive(IsEnabled());
		Change();
	}

	public static bool IsEnabled()
	{
		if (TestingHelper.instance && TestingHelper.instance.dontUseColorSetup)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Folds the enabled flag and screen size into one number that Update can compare cheaply; e.g.
	/// 1920x1080 with the effect on gives 1000 + 1920000 + 10800000 = 12721000.
	/// </summary>
	int GetChangedSettingsChecksum()
	{
		int res = 0;
		res += IsEnabled() ? 1000 : 0;
		res += Screen.width * 1000 + Screen.height * 10000;
		return res;
	}

	public static void Set(int i)
	{
		if (materials == null)
		{
			Init();
		}
		colorStyle = i;
		// Loaded materials are indexed 0 to 8, so i must be in that range.
		instance.quadr.material = materials[colorStyle];
	}

	public static void Init()
	{
		if (materials == null)
		{
			materials = new Material[9];
			for (int i = 0; i < 9; i++)
			{
				materials[i] = Resources.Load("COLOR_STYLE/COLOR_STYLE_" + i) as Material;
			}
		}
	}

	public static bool Change()
	{
		if (materials == null)
		{
			Init();
		}
		instance.currentSettingsChecksum = instance.GetChangedSettingsChecksum();
		// Small screens or an unknown DPI render at full size; otherwise the scale aims at about
		// 300 DPI, e.g. 450 DPI gives 300/450 ≈ 0.67, clamped to 0.5..1.
		if (MUI_Screen.height <= 768 || Screen.dpi == 0f)
		{
			instance.resolution = 1f;
		}
		else
		{
			instance.resolution = Mathf.Clamp(300f / Screen.dpi, 0.5f, 1f);
		}
		if (IsEnabled())
		{
			// The previous texture is released and destroyed before a new one is made at the new
			// size, and every material and camera is then pointed at the new one.
			if (renderTexture != null)
			{
				renderTexture.Release();
				Object.Destroy(renderTexture);
			}
            renderTexture = new RenderTexture((int)(Screen.width * instance.resolution), (int)(Screen.height * instance.resolution), 24);
			renderTexture.filterMode = FilterMode.Bilinear;
			foreach (Material mat in materials)
			{
				mat.SetTexture("_MainTex", renderTexture);
			}
			instance.cam.targetTexture = renderTexture;
			instance.cam.clearFlags = CameraClearFlags.SolidColor;
			if (instance.cam2 != null)
			{
				instance.cam2.targetTexture = renderTexture;
			}
			instance.quad.SetActive(true);
			instance.quadr.material = materials[colorStyle];
			instance.quadr.material.SetFloat("_gain", 3f);
			// Quad height stays 10 units and width follows the screen aspect, e.g. 1920x1080 gives
			// 10 * 1920 / 1080 ≈ 17.8.
			Vector3 size = instance.quad.transform.localScale;
			size.y = 10f;
			size.x = 10f * Screen.width / Screen.height;
			instance.quad.transform.localScale = size;
		}
		else
		{
			// With the effect off, the resolution reads as full size and the cameras clear only
			// depth and draw directly.
			instance.resolution = 1f;
			instance.cam.targetTexture = null;
			instance.cam.clearFlags = CameraClearFlags.Depth;
			if (instance.cam2 != null)
			{
				instance.cam2.targetTexture = null;
			}
			instance.quad.SetActive(false);
			if (renderTexture != null)
			{
				renderTexture.Release();
				Object.Destroy(renderTexture);
			}
		}
		return true;
	}

	public static string GetResolutionText()
	{
		if (instance == null)
		{
			return string.Empty;
		}
		int x = Screen.width;
		int y = Screen.height;
		if (instance.resolution < 1f)
		{
			x = (int)(x * instance.resolution);
			y = (int)(y * instance.resolution);
		}
		return string.Empty + x + "x" + y;
	}

	public void Update()
	{
		if (currentSettingsChecksum != GetChangedSettingsChecksum())
		{
			Change();
		}
		if (PlaneCamera.t != null && Weather.sun != null)
		{
			// Only a negative dot product counts, so the gain falls from 3 to 2.4 as the camera
			// faces fully against the sun's forward direction, and stays 3 otherwise;
			// sharedMaterial changes the material for every renderer using it.
			float dot = Mathf.Min(0f, Vector3.Dot(Weather.sun.forward, PlaneCamera.t.forward));
			quadr.sharedMaterial.SetFloat("_gain", 3f - 0.6f * dot * dot);
		}
	}
}
