/*
 * Static helpers that apply a Quality value to engine settings: screen resolution and texture
 * limit, the tire-mark start flag, and per-layer cull distances plus far clip on a given car
 * camera. Each method takes the quality to apply. No state carries between calls except the
 * LAYERCULLING array, which each ChangeCarCamera call rebuilds before handing it to the camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public static class GraphicsModeChanger {
	private static int HIGH_LOD			= 100;
	private static int LOW_LOD			= 50;
	private static float HIGH_FARCLIP	= 200;
	private static float LOW_FARCLIP	= 200;

	private static float LOW_RESOLUTION	= 0.7f;

	/// <summary>
	/// Layer indices must lie in 0 to 31, since they index the 32-entry cull array built in
	/// ChangeCarCamera.
	/// </summary>
	private static int[] CITY_LAYERS		= {10,15,24};
	private static int[] PROPS_LAYERS		= {16,25,8};
	private static int[] BADGES_LAYERS		= {13};
	private static float[] LAYERCULLING;
	
	private static float DEFAULT_CULLING	= 100.0f;
	private static float CITY_CULLING		= 350.0f;
	private static float PROPS_CULLING		= 155.0f;
	private static float BADGES_CULLING		= 250.0f;

	public static void ChangeShaderMode(Shader[] shaders, Quality qualityMode) {
	}

	public static void ChangeResolution(Quality qualityMode) {
		switch (qualityMode) {
		case Quality.HIGH:
			Vector2 deviceResolution = Singleton<QualityManager>.instance.deviceResolution;
			Screen.SetResolution(Mathf.RoundToInt(deviceResolution.x), Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.y), true);
			QualitySettings.masterTextureLimit = 0;
			break;
		case Quality.LOW:
			// Scales the current screen size rather than the recorded device size, so 1920x1080
			// becomes 1344x756; HIGH instead restores the size QualityManager recorded when it was
			// enabled.
			Screen.SetResolution(Mathf.RoundToInt(Screen.width * LOW_RESOLUTION), Mathf.RoundToInt(Screen.height * LOW_RESOLUTION), true);
			QualitySettings.masterTextureLimit = 0;
			break;
		}
	}

	internal static void ChangeTireMarks (Quality quality) {
		if (quality == Quality.LOW) {
			TireMarkCreate.disableOnStart = true;
		} else {
			TireMarkCreate.disableOnStart = false;
		}
	}

	public static void ChangeCarCamera(Quality qualityMode, Camera carCamera) {
		// Unity reads one distance per layer, 32 layers in all; every layer starts at 100, and
		// only the listed layers are overridden below, so a quality other than HIGH or LOW leaves
		// all at 100 and the far clip untouched.
		LAYERCULLING = new float[32];

		for (int i=0; i<32; i++) {
			LAYERCULLING[i] = DEFAULT_CULLING;
		}

		switch (qualityMode) {
		case Quality.HIGH:
			for (int i=0; i<CITY_LAYERS.Length; i++) {
				LAYERCULLING[CITY_LAYERS[i]] = CITY_CULLING;
			}

			for (int i=0; i<PROPS_LAYERS.Length; i++) {
				LAYERCULLING[PROPS_LAYERS[i]] = PROPS_CULLING;
			}

			for (int i=0; i<BADGES_LAYERS.Length; i++) {
				LAYERCULLING[BADGES_LAYERS[i]] = BADGES_CULLING;
			}

			carCamera.farClipPlane = HIGH_FARCLIP;
			break;
		case Quality.LOW:
			// LOW gives city layers the props distance, 155 instead of 350, so city objects are
			// culled closer to the camera.
			for (int i=0; i<CITY_LAYERS.Length; i++) {
				LAYERCULLING[CITY_LAYERS[i]] = PROPS_CULLING;
			}

			for (int i=0; i<PROPS_LAYERS.Length; i++) {
				LAYERCULLING[PROPS_LAYERS[i]] = PROPS_CULLING;
			}
			
			for (int i=0; i<BADGES_LAYERS.Length; i++) {
				LAYERCULLING[BADGES_LAYERS[i]] = BADGES_CULLING;
			}

			carCamera.farClipPlane = LOW_FARCLIP;
			break;
		}
		carCamera.layerCullDistances = LAYERCULLING;
	}
}
