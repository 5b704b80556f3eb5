using System;


/// <summary>Enumeration for the JSON type parsed.</summary>
public enum Ferr_JSONType
{
	/// <summary>A string (surrounded by quotes</summary>
	String = 0,
	
	/// <summary>A number.</summary>
	Number = 1,
	
	/// <summary>An object (dictionary).</summary>
	Object = 2,
	
	/// <summary>An array.</summary>
	Array = 3,
	
	/// <summary>A boolean; true or false.</summary>
	Bool = 4
}
