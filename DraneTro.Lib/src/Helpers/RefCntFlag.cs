using System.Threading;

namespace DraneTro.Lib.Helpers
{
    /// <summary>
    /// A thread-safe reference-counted flag backed by <see cref="Interlocked"/>.
    /// <para>
    /// Unlike <see cref="InterlockedBool"/>, every <see cref="Set"/> call increments a counter
    /// and every <see cref="Clear"/> call decrements it. Only the transition from
    /// <c>0 → 1</c> reports <c>true</c> from <see cref="Set"/>, and only the transition
    /// from <c>1 → 0</c> reports <c>true</c> from <see cref="Clear"/>.
    /// </para>
    /// <para>
    /// This enables same-mode cross-callback coordination without a separate handshake flag:
    /// an inner callback checks <see cref="IsSet"/> (readonly — no state change) before
    /// setting, and only sets when the flag is 0; the outer handler always sets/clears.
    /// When the outer clears back to 0 it fires the callback normally, because the inner
    /// callback saw <see cref="IsSet"/> as true and deferred to the outer path.
    /// </para>
    /// </summary>
    public struct RefCntFlag
    {
        /// <summary>Reference count. <b>0</b> = flag clear; <b>≥ 1</b> = flag set (may be &gt; 1 during overlap).</summary>
        private int _refCnt;

        /// <summary>Initializes the flag with an optional starting state.</summary>
        /// <param name="isSet">Starting state. <c>true</c> → refCnt = 1, <c>false</c> → refCnt = 0.</param>
        public RefCntFlag(bool isSet = false) => _refCnt = isSet ? 1 : 0;

        /// <summary>Returns <c>true</c> while the reference count is greater than zero.</summary>
        public bool IsSet => _refCnt > 0;

        /// <summary>
        /// Increments the reference count and returns <c>true</c> only when this is the
        /// first reference (transition from 0 to 1). Uses <see cref="Interlocked.Increment(ref int)"/>
        /// which always increments, so the count semantics are exact.
        /// </summary>
        /// <returns><c>true</c> if this is the first reference; <c>false</c> if the flag was already held.</returns>
        public bool Set() => Interlocked.Increment(ref _refCnt) == 1;

        /// <summary>
        /// Decrements the reference count and returns <c>true</c> when the count reaches 0
        /// (transition from 1 to 0). If the count is already 0, it is kept at 0 and
        /// <c>false</c> is returned.
        /// </summary>
        /// <returns><c>true</c> if the count reached 0; <c>false</c> if it was already 0 or decremented to a non-zero value.</returns>
        public bool Clear()
        {
            // Decrement returns the new count, so 0 here means this call released the last
            // reference.
            var prev = Interlocked.Decrement(ref _refCnt);
            if (prev >= 0)
            {
                if (prev == 0)
                {
                    return true;
                }
            }
            else
            {
                // The count went below zero from a Clear with no matching Set; it is raised back
                // so it never stays negative. Another thread can briefly see -1 between the two
                // operations.
                Interlocked.Increment(ref _refCnt);
            }

            return false;
        }

        /// <summary>
        /// Sets or clears the flag based on the given boolean.
        /// </summary>
        /// <param name="value">The desired state.</param>
        /// <returns><c>true</c> if the state transitioned (clear→set or set→clear), <c>false</c> otherwise.</returns>
        public bool SetValue(bool value)
        {
            // A false value is a decrement rather than a reset, so with a count of 3 the flag
            // stays set after one SetValue(false).
            if (!value)
            {
                return Clear();
            }

            return Set();
        }

        /// <summary>Implicit conversion: returns whether the flag is currently set.</summary>
        public static implicit operator bool(RefCntFlag refCntFlag) => refCntFlag.IsSet;

        /// <summary>Explicit conversion: creates a <see cref="RefCntFlag"/> from a plain <see cref="bool"/>.</summary>
        public static explicit operator RefCntFlag(bool isSet) => new(isSet);
    }
}
