using System.Runtime.CompilerServices;
using System.Threading;

namespace DraneTro.Lib.Helpers
{
    /// <summary>
    /// A thread-safe boolean flag backed by <see cref="Interlocked.Exchange(ref int, int)"/>.
    /// Suitable for same-mode flags where no read-then-write coordination is needed.
    /// </summary>
    public struct InterlockedBool
    {
        /// <summary>
        /// Stored as an int because Interlocked.Exchange has no bool overload; 1 means set and 0
        /// means clear.
        /// </summary>
        private int _value;

        private const int ValueSet = 1;
        private const int FlagClear = 0;

        /// <summary>
        /// Initializes the flag with an optional starting state.
        /// Defaults to <c>false</c> (flag clear).
        /// </summary>
        /// <param name="initialState">Starting state. Defaults to <c>false</c>.</param>
        public InterlockedBool(bool initialState = false) => _value = GetVal(initialState);

        /// <summary>Implicit conversion: reads the current state.</summary>
        public static implicit operator bool(InterlockedBool interlockedBool) =>
            interlockedBool.ToBool();

        /// <summary>Explicit conversion: creates an <c>InterlockedBool</c> from a plain <see cref="bool"/>.</summary>
        public static explicit operator InterlockedBool(bool state) => new(state);

        /// <summary>
        /// Atomically exchanges the flag to the given state.
        /// Returns the previous state.
        /// </summary>
        /// <param name="newValue">The new state to set.</param>
        /// <returns><c>true</c> if the flag was previously <c>true</c>; otherwise <c>false</c>.</returns>
        public bool Exchange(bool newValue) =>
            Interlocked.Exchange(ref _value, GetVal(newValue)) == ValueSet;

        /// <summary>
        /// Atomically sets the flag to <c>true</c> and returns the previous state.
        /// Equivalent to <c>Exchange(true)</c>.
        /// </summary>
        /// <returns><c>true</c> if the flag was previously set; otherwise <c>false</c>.</returns>
        public bool GetAndSet() => Exchange(true);

        /// <summary>
        /// Atomically sets the flag to <c>false</c> and returns the previous state.
        /// Equivalent to <c>Exchange(false)</c>.
        /// </summary>
        /// <returns><c>true</c> if the flag was previously set; otherwise <c>false</c>.</returns>
        public bool GetAndClear() => Exchange(false);

        /// <summary>Returns <c>true</c> when the flag is currently set.</summary>
        public bool ToBool() => _value == ValueSet;

        /// <summary>Sets the flag to the given state.</summary>
        /// <param name="val">The new state.</param>
        public void FromBool(bool val) => Exchange(val);

        /// <summary>
        /// Every write goes through this mapping, so _value only ever holds 1 or 0 and ToBool can
        /// compare against 1 alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int GetVal(bool flag) => flag ? ValueSet : FlagClear;
    }
}
