namespace DraneTro.Lib.Services.Memory
{
	/// <summary>
	/// Process-wide bridge to <see cref="IMemoryService"/>: every layer reports without owning the
	/// service instance, and everything is a silent no-op while no service is registered.
	/// </summary>
	public static class MemoryReporter
	{
		/// <summary>Assigned by the platform composition root.</summary>
		public static IMemoryService? Service { get; set; }

		/// <summary>True when a service is registered and diagnostics are currently enabled.</summary>
		public static bool IsEnabled => Service?.IsEnabled ?? false;

		/// <summary>Watch a long-lived object; a no-op when no service is registered.</summary>
		public static void Watch(object target, string? name = null) => Service?.Watch(target, name);

		/// <inheritdoc cref="IMemoryService.TrackInstance"/>
		public static void TrackInstance(object instance, MemoryObjectKind kind) => Service?.TrackInstance(instance, kind);
	}
}
