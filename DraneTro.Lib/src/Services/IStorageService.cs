/*
 * Key-value storage for strings, booleans and integers, with a default value on each getter, plus
 * checks for key presence and removal.
 */
namespace DraneTro.Lib.Services;

public interface IStorageService
{
    string? GetString(string key, string? defaultValue = null);
    void SetString(string key, string value);
    bool GetBool(string key, bool defaultValue = false);
    void SetBool(string key, bool value);
    int GetInt(string key, int defaultValue = 0);
    void SetInt(string key, int value);
    bool Contains(string key);
    void Remove(string key);
}
