// Stands in for the OS's device services that MAUI Essentials leaves unimplemented on plain net10.0:
// Preferences and SecureStorage (plain JSON files under the data folder, not encrypted), Connectivity
// (reports Internet access until someone sets NetworkAccess), FileSystem (folders under the data folder),
// AppInfo and DeviceInfo (this machine and the app's assembly), HapticFeedback (none) and Browser
// (prints the address). MAUI keeps their setters internal, so Install calls them by reflection,
// as a platform installs its own.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace DraneTro.Host;

public static class DeviceStandIns
{
    public static void Install(string dataFolder, Assembly app)
    {
        // Created first because the JSON files are written straight into this folder and nothing
        // below creates it.
        Directory.CreateDirectory(dataFolder);
        SetInternal(typeof(Preferences), "SetDefault", new FilePreferences(dataFolder));
        SetInternal(typeof(SecureStorage), "SetDefault", new FileSecureStorage(Path.Combine(dataFolder, "secure-storage.json")));
        SetInternal(typeof(Connectivity), "SetCurrent", new HostConnectivity());
        SetInternal(typeof(FileSystem), "SetCurrent", new HostFileSystem(dataFolder));
        SetInternal(typeof(AppInfo), "SetCurrent", new HostAppInfo(app.GetName()));
        SetInternal(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo());
        SetInternal(typeof(HapticFeedback), "SetDefault", new HostHapticFeedback());
        SetInternal(typeof(Browser), "SetDefault", new HostBrowser());
    }

    /// <summary>
    /// When MAUI has no such internal setter, GetMethod gives null and Invoke throws here, so a
    /// renamed setter fails at Install.
    /// </summary>
    private static void SetInternal(Type type, string setter, object service) =>
        type.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [service]);
}

// A string map kept in a JSON file, written on every change.
internal sealed class JsonFile(string path)
{
    /// <summary>
    /// Null until first use; loaded lazily, inside the lock.
    /// </summary>
    private Dictionary<string, string>? _values;

    public T Read<T>(Func<Dictionary<string, string>, T> read)
    {
        // Reads and writes of one file are serialized by locking this instance. The delegate runs
        // under that lock.
        lock (this) return read(Values);
    }

    public void Write(Action<Dictionary<string, string>> change)
    {
        lock (this)
        {
            change(Values);
            // The whole map is rewritten on every change, even when the change altered nothing,
            // such as removing an absent key.
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>
    /// A missing file, or one holding JSON null, gives an empty map. A malformed file throws on
    /// first access.
    /// </summary>
    private Dictionary<string, string> Values => _values ??= File.Exists(path)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new()
        : new();
}

public sealed class FilePreferences(string dataFolder) : IPreferences
{
    private readonly ConcurrentDictionary<string, JsonFile> _files = new();

    public bool ContainsKey(string key, string? sharedName) => File(sharedName).Read(v => v.ContainsKey(key));
    public void Remove(string key, string? sharedName) => File(sharedName).Write(v => v.Remove(key));
    public void Clear(string? sharedName) => File(sharedName).Write(v => v.Clear());

    public void Set<T>(string key, T value, string? sharedName) => File(sharedName).Write(v =>
    {
        // A null value removes the key, so a later Get returns its default.
        if (value is null) v.Remove(key);
        else v[key] = value switch
        {
            DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
            DateTimeOffset d => d.ToString("O", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()!,
        };
    });

    public T Get<T>(string key, T defaultValue, string? sharedName) =>
        File(sharedName).Read(v => v.TryGetValue(key, out var s) ? Parse<T>(s) : defaultValue);

    /// <summary>
    /// A stored value that doesn't convert to T throws rather than falling back to defaultValue.
    /// </summary>
    private static T Parse<T>(string s) => (T)(typeof(T) == typeof(DateTime)
        ? DateTime.FromBinary(long.Parse(s, CultureInfo.InvariantCulture))
        : typeof(T) == typeof(DateTimeOffset)
            ? DateTimeOffset.Parse(s, CultureInfo.InvariantCulture)
            : Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture));

    /// <summary>
    /// A null and an empty shared name share preferences.json; any other name gets
    /// preferences.{name}.json. There is one JsonFile per name, so its lock covers the whole file.
    /// </summary>
    private JsonFile File(string? sharedName) => _files.GetOrAdd(sharedName ?? "", name =>
        new JsonFile(Path.Combine(dataFolder, name == "" ? "preferences.json" : $"preferences.{name}.json")));
}

public sealed class FileSecureStorage(string path) : ISecureStorage
{
    /// <summary>
    /// The same plain JSON map as the preferences, not encrypted.
    /// </summary>
    private readonly JsonFile _file = new(path);

    public Task<string?> GetAsync(string key) => Task.FromResult(_file.Read(v => v.GetValueOrDefault(key)));

    public Task SetAsync(string key, string value)
    {
        _file.Write(v => v[key] = value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var removed = false;
        // The result is taken inside the lock. The file is rewritten even when the key was absent.
        _file.Write(v => removed = v.Remove(key));
        return removed;
    }

    public void RemoveAll() => _file.Write(v => v.Clear());
}

// Reports Internet access; a test may set NetworkAccess, which raises ConnectivityChanged.
public sealed class HostConnectivity : IConnectivity
{
    private NetworkAccess _networkAccess = NetworkAccess.Internet;

    public IEnumerable<ConnectionProfile> ConnectionProfiles => [ConnectionProfile.Ethernet];

    public NetworkAccess NetworkAccess
    {
        get => _networkAccess;
        set
        {
            // Setting the current value again raises no event.
            if (_networkAccess == value) return;
            _networkAccess = value;
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(value, ConnectionProfiles));
        }
    }

    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;
}

public sealed class HostFileSystem(string dataFolder) : IFileSystem
{
    /// <summary>
    /// CreateDirectory also returns an existing folder, so each read makes the folder if it is
    /// missing.
    /// </summary>
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "AppData")).FullName;
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "Cache")).FullName;

    /// <summary>
    /// A missing file throws from the call itself rather than as a faulted task.
    /// </summary>
    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

public sealed class HostAppInfo(AssemblyName app) : IAppInfo
{
    public string PackageName => app.Name!;
    public string Name => app.Name!;
    public Version Version => app.Version!;
    public string VersionString => Version.ToString(3);
    public string BuildString => Version.Revision.ToString(CultureInfo.InvariantCulture);
    public void ShowSettingsUI() { }
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Unpackaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

public sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "stand-in";
    public string Manufacturer => "host";
    public string Name => Environment.MachineName;
    public string VersionString => Environment.OSVersion.VersionString;
    public Version Version => Environment.OSVersion.Version;
    /// <summary>
    /// Named after the OS platform enum, e.g. "Win32NT" or "Unix"; computed once, unlike the other
    /// members.
    /// </summary>
    public DevicePlatform Platform { get; } = DevicePlatform.Create(Environment.OSVersion.Platform.ToString());
    public DeviceIdiom Idiom => DeviceIdiom.Desktop;
    public DeviceType DeviceType => DeviceType.Virtual;
}

public sealed class HostHapticFeedback : IHapticFeedback
{
    public bool IsSupported => false;
    public void Perform(HapticFeedbackType type) { }
}

public sealed class HostBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Console.WriteLine($"[browser] {uri}");
        // Always reports the page as opened, since nothing is launched.
        return Task.FromResult(true);
    }
}
