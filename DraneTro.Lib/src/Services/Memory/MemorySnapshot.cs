using System;

namespace DraneTro.Lib.Services.Memory
{
	/// <summary>
	/// One memory observation frame — everything about the process memory state at one instant.
	///
	/// Two vocabularies matter:
	///
	/// - <b>Managed</b> — what the GC manages.
	/// - <b>Process</b> — what the OS charges this process (native heaps, graphics, WebView).
	/// </summary>
	public readonly record struct MemorySnapshot
	{
		/// <summary>When the frame was captured.</summary>
		public DateTime Timestamp { get; init; }

		/// <summary>Current live managed heap.</summary>
		public long ManagedBytes { get; init; }

		/// <summary>Managed heap committed by the GC.</summary>
		public long CommittedBytes { get; init; }

		/// <summary>
		/// Bytes allocated on the managed heap since process start. Monotonic and cumulative:
		/// frame deltas are the allocation rate.
		/// </summary>
		public long AllocatedBytes { get; init; }

		/// <summary>Native memory not attributable to managed objects.</summary>
		public long NativeBytes { get; init; }

		/// <summary>Process resident memory as the OS sees it.</summary>
		public long ProcessBytes { get; init; }

		/// <summary>GC target capacity.</summary>
		public long AvailableBytes { get; init; }

		/// <summary>Gen0 collections since process start.</summary>
		public int Gen0Collections { get; init; }

		/// <summary>Gen1 collections since process start.</summary>
		public int Gen1Collections { get; init; }

		/// <summary>Gen2 collections since process start.</summary>
		public int Gen2Collections { get; init; }

		/// <summary>
		/// <c>true</c> on a default-constructed snapshot — nothing recorded yet.
		/// </summary>
		public bool IsEmpty => Timestamp == default;
	}
}
