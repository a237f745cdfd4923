/// A number of tokens of one kind.
public class TokenCount {
	public eToken token;
	public int count;

	public TokenCount(eToken token) : this(token, 1) {
	}

	public TokenCount(eToken token, int count) {
		this.token = token;
		this.count = count;
	}
}
