/*
 * Stores device preferences as key/value pairs by forwarding each call to the default MAUI
 * Preferences store, keeping no state of its own. Each getter returns the supplied default when
 * the key is absent.
 */
using Microsoft.Maui.Storage;
using DraneTro.Lib.Services;
using System.Collections.Generic;

namespace DraneTro.Core.Services.Storage
{
    /// <summary>
    /// Device preference storage backed by MAUI <see cref="Preferences"/>.
    /// </summary>
    public class StorageService : IStorageService
    {
        public string? GetString(string key, string? defaultValue = null)
        {
            return Microsoft.Maui.Storage.Preferences.Default.Get(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            // A null or empty string is never stored: the key is removed instead, so a later
            // GetString returns the caller's default rather than an empty string.
            if (string.IsNullOrEmpty(value)) Remove(key);
            else Microsoft.Maui.Storage.Preferences.Default.Set(key, value);
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            return Microsoft.Maui.Storage.Preferences.Default.Get(key, defaultValue);
        }

        public void SetBool(string key, bool value)
        {
            Microsoft.Maui.Storage.Preferences.Default.Set(key, value);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return Microsoft.Maui.Storage.Preferences.Default.Get(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            Microsoft.Maui.Storage.Preferences.Default.Set(key, value);
        }

        public bool Contains(string key)
        {
            return Microsoft.Maui.Storage.Preferences.Default.ContainsKey(key);
        }

        public void Remove(string key)
        {
            Microsoft.Maui.Storage.Preferences.Default.Remove(key);
        }
    }
}
