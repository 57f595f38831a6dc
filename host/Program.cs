// Starts the app as its OS would (AppStart) and prints each page it shows, until Ctrl+C.
// The data folder: the first argument, else DRANETRO_DATA, else DraneTro under the user's local app data.
using DraneTro.Host;

var dataFolder = args.FirstOrDefault() ?? Environment.GetEnvironmentVariable("DRANETRO_DATA")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DraneTro");

await AppStart.StartAsync(dataFolder, page => Console.WriteLine($"[page] {page.GetType().FullName}"));

var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
await stop.Task;
