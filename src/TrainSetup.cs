/// The mission's train: cars left and cars at the start.
public static class TrainSetup {
	public static int currentCars;
	public static int maxCars;
}
