/// <summary>
/// Interface to treat paths generically.
/// </summary>
public interface Ferr2D_IPath
{
	/// <summary>Tells the path to reinterpret its data and rebuild its path and doodads.</summary>
	void RecreatePath();
}

/// <summary>The behaviour mode of the path.</summary>
public enum Ferr2D_LoopMode
{
	/// <summary>Whether the path stops at the end node.</summary>
	Stop = 0,
	/// <summary>Whether it loops back to the first node.</summary>
	Loop = 1,
	/// <summary>Whether to move to the next parent node.</summary>
	Next = 2
}
