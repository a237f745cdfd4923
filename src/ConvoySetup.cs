/// The mission's convoy: vehicles left and vehicles at the start.
public static class ConvoySetup {
	public static int currentCars;
	public static int maxCars;
}
