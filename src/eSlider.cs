/// Slider values kept by MUI_data, 0..1.
public enum eSlider {
	effectsVolume,
}
