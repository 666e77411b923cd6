/// <summary>
/// Pairs a hint's index with its text; ErrorHint is one shared instance with index -1 and error
/// text.
/// </summary>
public class Hint {

	public int index;
	public string text;

	public static Hint ErrorHint = new Hint(-1, "HINT DATA ERROR");

	public Hint(int index, string text) {
		this.index = index;
		this.text = text;
	}
}
