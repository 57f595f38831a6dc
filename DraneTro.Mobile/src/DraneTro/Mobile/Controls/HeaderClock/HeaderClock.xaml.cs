using Microsoft.Maui.Controls;
using System;

namespace DraneTro.Mobile.Controls.HeaderClock
{
    /// <summary>
    /// Reloj en vivo del encabezado. El ViewModel corre el tick mientras el
    /// reloj está cargado y se detiene al descargarse.
    /// </summary>
    public partial class HeaderClock : ContentView
    {
        /// <summary>
        /// One view model per clock, created with the control and kept across reloads.
        /// </summary>
        private readonly HeaderClockViewModel _viewModel = new();

        public HeaderClock()
        {
            InitializeComponent();
            BindingContext = _viewModel;
            // Tying the tick to Loaded and Unloaded keeps a hidden clock from refreshing.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object? sender, EventArgs e) => _viewModel.Start();

        private void OnUnloaded(object? sender, EventArgs e) => _viewModel.Stop();
    }
}
