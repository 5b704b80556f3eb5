// Stand-in for JSONObject (outside code): a small working replacement on System.Text.Json. ToString
// gives the value's JSON text as it stood, so a string keeps its quotes and escapes.
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	readonly JsonElement value;

	JSONObject(JsonElement value) { this.value = value; }

	public JSONObject(string text) : this(text, -1, false, false) { }

	/// <summary>The depth and strictness settings are taken and not used.</summary>
	public JSONObject(string text, int maxDepth, bool storeExcessLevels, bool strict)
	{
		try
		{
			value = JsonDocument.Parse(text).RootElement.Clone();
		}
		catch (JsonException)
		{
		}
	}

	/// <summary>An array's element, or an object's n-th value.</summary>
	public JSONObject this[int index]
	{
		get
		{
			if (value.ValueKind == JsonValueKind.Array && index < value.GetArrayLength()) return new JSONObject(value[index]);
			if (value.ValueKind == JsonValueKind.Object) return value.EnumerateObject().Skip(index).Select(p => new JSONObject(p.Value)).FirstOrDefault();
			return null;
		}
	}

	public JSONObject this[string key]
	{
		get
		{
			JsonElement found;
			return value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out found) ? new JSONObject(found) : null;
		}
	}

	public int Count
	{
		get
		{
			if (value.ValueKind == JsonValueKind.Array) return value.GetArrayLength();
			if (value.ValueKind == JsonValueKind.Object) return value.EnumerateObject().Count();
			return 0;
		}
	}

	public override string ToString() { return value.ValueKind == JsonValueKind.Undefined ? "null" : value.GetRawText(); }
}
