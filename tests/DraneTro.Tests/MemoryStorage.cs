/*
 * Keeps preference values as strings in a dictionary. Bools and ints are written with ToString and
 * parsed back when read, and a key that is missing returns the caller's default.
 */
using DraneTro.Lib.Services;

namespace DraneTro.Tests;

/// <summary>The device's preference store, in memory.</summary>
public class MemoryStorage : IStorageService
{
    readonly Dictionary<string, string> _values = [];
    public string? GetString(string key, string? defaultValue = null) => _values.GetValueOrDefault(key, defaultValue!);
    public void SetString(string key, string value) => _values[key] = value;
    /// <summary>
    /// A value stored with SetString that is not a bool makes bool.Parse throw here instead of
    /// returning the default.
    /// </summary>
    public bool GetBool(string key, bool defaultValue = false) => _values.TryGetValue(key, out var v) ? bool.Parse(v) : defaultValue;
    public void SetBool(string key, bool value) => _values[key] = value.ToString();
    public int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
    public void SetInt(string key, int value) => _values[key] = value.ToString();
    public bool Contains(string key) => _values.ContainsKey(key);
    public void Remove(string key) => _values.Remove(key);
}
