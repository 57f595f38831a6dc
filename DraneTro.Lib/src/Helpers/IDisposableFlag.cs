/*
 * A disposable that also exposes whether Dispose has already run.
 */
using System;

namespace DraneTro.Lib.Helpers;

public interface IDisposableFlag : IDisposable
{
    bool IsDisposed { get; }
}
