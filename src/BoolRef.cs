/// A bool answered by reference through SendMessage.
public class BoolRef {
	public bool val;
}
