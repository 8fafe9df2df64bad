// Stand-in for Easy Save 2 (ES2): keeps the public fields of an object in PlayerPrefs under the
// name before '?' of the key ("Car3?savelocation=playerprefs" is kept under "Car3").
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

	/// <summary>
	/// Settings after '?', such as the save location, tag or encryption, are dropped. Unlike Easy
	/// Save 2, every key therefore lands in PlayerPrefs.
	/// </summary>
	static string Key(string identifier) => identifier.Split('?')[0];

	static IEnumerable<FieldInfo> Fields(Type t) => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

	public static bool Exists(string identifier) => PlayerPrefs.HasKey(Key(identifier));

	public static void Save<T>(T data, string identifier)
	{
		var values = new Dictionary<string, JsonElement>();
		foreach (FieldInfo f in Fields(data.GetType()))
			values[f.Name] = JsonSerializer.SerializeToElement(f.GetValue(data), f.FieldType, options);
		PlayerPrefs.SetString(Key(identifier), JsonSerializer.Serialize(values));
	}

	public static T Load<T>(string identifier) where T : new()
	{
		T data = new T();
		var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(PlayerPrefs.GetString(Key(identifier)));
		foreach (FieldInfo f in Fields(typeof(T)))
			if (values.TryGetValue(f.Name, out JsonElement v)) f.SetValue(data, v.Deserialize(f.FieldType, options));
		return data;
	}
}
