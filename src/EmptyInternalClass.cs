/// <summary>
/// Internal class with no members besides an empty public constructor.
/// </summary>
internal class EmptyInternalClass {
	public EmptyInternalClass() {
	}
}
