// The app's tests share process-wide state (MAUI's dispatcher and Application.Current, the Coordinator, SecureStorage.Default)
// and the fixed ports of the app's own protocols (the server on 5000, the LAN PIN server on 9201): one test class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
