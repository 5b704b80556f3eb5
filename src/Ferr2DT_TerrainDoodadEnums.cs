/// <summary>The fill mode for terrain's generated geometry.</summary>
public enum Ferr2DT_FillMode
{
	/// <summary>Returns a "closed" terrain, basically a mountain.</summary>
	Closed = 0,
	
	/// <summary>Returns a "skirt" terrain, basically a wall.</summary>
	Skirt = 1,
	
	/// <summary>No fill -- only the edges.</summary>
	None = 2,
	
	/// <summary>Returns a closed terrain (mountain) that is inverted -- basically representing the emptiness around a cave.</summary>
	InvertedClosed = 3,
	
	/// <summary>Returns the fill geometry ONLY as a closed terrain.</summary>
	FillOnlyClosed = 4,
	
	/// <summary>Returns the fill geometry ONLY as a skirt terrain.</summary>
	FillOnlySkirt = 5
}


/// <summary>The direction that a terrain is "facing" (which way doodads are pointing that sit on it).</summary>
public enum Ferr2DT_TerrainDirection
{
	/// <summary>Up.</summary>
	Top = 0,
	
	/// <summary>Pointing left.</summary>
	Left = 1,
	
	/// <summary>Pointing right.</summary>
	Right = 2,
	
	/// <summary>Pointing down (a cave roof).</summary>
	Bottom = 3,
	
	/// <summary>Undefined direction.</summary>
	None = 100
}
