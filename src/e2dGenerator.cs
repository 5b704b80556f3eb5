using UnityEngine;
using System;

/// <summary>Methods to use as generator curves.</summary>
public enum e2dGeneratorCurveMethod
{
	/// <summary>Perlin noise (tends to be smoother).</summary>
	PERLIN,
	
	/// <summary>Midpoint displacement (tends to feel more random).</summary>
	MIDPOINT,
	
	/// <summary>Voronoi (surface tension) method. Tends to build very peaky curves.</summary>
	VORONOI,
	
	/// <summary>Random walk -- not the best for curve generation, used mostly for direction selection.</summary>
	WALK,
	
	/// <summary>Generates peaks specifically.</summary>
	PEAKS,
	
	/// <summary>Used internally; the number of options.</summary>
	NUM_METHODS
}

/// <summary>Types of peaks to use for a voronoi level.</summary>
public enum e2dVoronoiPeakType
{
	/// <summary>Linear falloff.</summary>
	LINEAR,
	
	/// <summary>Sine wave falloff (sinf(lerp(x, 0, 1) * PI)).</summary>
	SINE,
	
	/// <summary>Quadratic falloff.</summary>
	QUADRATIC
}
