namespace DraneTro.Mobile.Controls.SelectDropdown
{
    /// <summary>Opción de una lista cerrable. Tap en la fila la conmuta en sitio.</summary>
    public interface IToggleOption
    {
        /// <summary>
        /// Text shown on the row.
        /// </summary>
        string Label { get; }
        /// <summary>
        /// Read-only here; only Toggle changes it.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// true  → la fila es cerrable y, al conmutarse, el borde se enciende
        ///         (toda la lista se cierra si estaba cascada en ese lado).
        /// false → alterna entre dos o más valores: el borde se apaga y los
        ///         demás de la misma lista se des‑seleccionan.
        /// </summary>
        bool ClosesList { get; }

        /// <summary>
        /// Flips the option in place; what happens to the other options depends on ClosesList.
        /// </summary>
        void Toggle();
    }
}
