namespace DraneTro.Lib.Services
{
	/// <summary>
	/// Static app-wide activity reporter: one process-wide service, assigned at startup.
	///
	/// <see cref="Report"/> is null-safe: a no-op until a service is assigned. It holds no locks
	/// and just forwards to the service, so it may be called from UI-thread handlers and
	/// background tasks alike.
	/// </summary>
	public static class UserActivityReporter
	{
		public static IUserActivityService? Service { get; set; }

		/// <summary>
		/// The property is read once per call, so a Service swapped concurrently is either fully
		/// used or skipped.
		/// </summary>
		public static void Report() => Service?.Report();
	}
}
