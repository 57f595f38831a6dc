/*
 * Collects recent log output for the tray UI. BufferLogger instances created by LogBufferProvider
 * filter and format each log call, then push a LogEntry into one shared LogBuffer. The buffer
 * keeps at most 500 entries and drops the oldest when full. A single lock guards both adding and
 * reading, so loggers on different threads can write while the UI reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace DraneTro.PrintAgent.Services;

/// <summary>Single log entry shown in the tray UI.</summary>
public sealed record LogEntry(DateTime Timestamp, string Level, string Category, string Message);

/// <summary>Thread-safe ring buffer of recent log entries.</summary>
public sealed class LogBuffer
{
    private const int Capacity = 500;

    private readonly Queue<LogEntry> _entries = new();
    private readonly object _lock = new();

    public void Add(LogEntry entry)
    {
        lock (_lock)
        {
            // Once the buffer is full, each add removes the oldest entry first. For example, the
            // 501st entry evicts the 1st, keeping the count at 500.
            if (_entries.Count >= Capacity)
                _entries.Dequeue();
            _entries.Enqueue(entry);
        }
    }

    public LogEntry[] GetRecent(int count = 100)
    {
        // Returns newest first: with 500 entries and count 100, the result runs from entry 500
        // down to 401. A count of zero or less gives an empty array. ToArray makes a copy, so
        // callers can use the result outside the lock.
        lock (_lock)
            return _entries.TakeLast(count).Reverse().ToArray();
    }
}

/// <summary>Logger provider that also feeds entries to the LogBuffer for the UI.</summary>
public sealed class LogBufferProvider : ILoggerProvider
{
    private readonly LogBuffer _buffer;

    public LogBufferProvider(LogBuffer buffer) => _buffer = buffer;

    public ILogger CreateLogger(string category) => new BufferLogger(category, _buffer);

    public void Dispose() { }
}

internal sealed class BufferLogger : ILogger
{
    private readonly string _category;
    private readonly LogBuffer _buffer;

    // Infrastructure categories are not mirrored into the buffer.
    private static readonly string[] Skip =
        ["Microsoft.AspNetCore", "Microsoft.Hosting", "Microsoft.Extensions", "System.Net.Http"];

    public BufferLogger(string category, LogBuffer buffer)
    {
        _category = category;
        _buffer = buffer;
    }

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

    /// <summary>
    /// Debug and Trace calls are dropped before any formatting work.
    /// </summary>
    public bool IsEnabled(LogLevel level) => level >= LogLevel.Information;

    public void Log<TState>(LogLevel level, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        if (!IsEnabled(level)) return;
        // Prefix match with ordinal comparison, so a category such as "Microsoft.Hosting.Lifetime"
        // is skipped along with anything under these namespaces.
        if (Skip.Any(p => _category.StartsWith(p, StringComparison.Ordinal))) return;

        var message = formatter(state, exception);
        // Only the exception's type name and message are appended, not its stack trace or inner
        // exceptions.
        if (exception is not null) message += " — " + exception.GetType().Name + ": " + exception.Message;

        // Only the last segment is kept: "DraneTro.PrintAgent.Printers.PrinterFactory" shows as
        // "PrinterFactory".
        var category = _category.Split('.').Last();
        // The timestamp is local time at the moment the log call is handled, not UTC.
        _buffer.Add(new LogEntry(DateTime.Now, level.ToString(), category, message));
    }
}
