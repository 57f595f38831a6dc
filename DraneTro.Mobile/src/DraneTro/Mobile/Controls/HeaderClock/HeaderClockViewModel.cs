using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Core.Models.Common;
using DraneTro.Core.Services.Modules;
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Controls.HeaderClock
{
    /// <summary>
    /// Reloj en vivo del encabezado del sistema. Expone "Time" con la hora
    /// actual en formato 24h o 12h según la configuración del módulo.
    /// Se refresca cada segundo con un
    /// <see cref="Microsoft.Maui.Dispatching.IDispatcherTimer"/> del
    /// dispatcher de la aplicación; el reloj se detiene cuando el control se
    /// desmonta.
    /// </summary>
    public partial class HeaderClockViewModel : BaseVm
    {
        /// <summary>
        /// Resolved on first use, so no settings lookup happens before the clock first updates.
        /// </summary>
        [AllowNull]
        private ModuleService ModuleService => field ??=
            DraneTro.Core.DependencyResolver.GetService<ModuleService>();

        [ObservableProperty] private string _time = string.Empty;

        private IDispatcherTimer? _timer;

        /// <summary>
        /// Actualiza la hora de inmediato para que la vista no aparezca vacía
        /// durante el primer segundo y enciende el timer, creándolo sólo la
        /// primera vez.
        /// </summary>
        public void Start()
        {
            UpdateTime();

            // The timer is created once; later calls only restart it, so the Tick handler is never
            // attached twice.
            if (_timer is null)
            {
                var dispatcher = Application.Current?.Dispatcher;
                // Without an application dispatcher the time is shown once but never refreshed.
                if (dispatcher is null) return;

                _timer = dispatcher.CreateTimer();
                _timer.Interval = TimeSpan.FromSeconds(1);
                _timer.Tick += OnTick;
            }

            _timer.Start();
        }

        public void Stop() => _timer?.Stop();

        private void OnTick(object? sender, EventArgs e) => UpdateTime();

        private void UpdateTime()
        {
            var now = DateTime.Now;
            // Read on every tick, so a format change shows within a second, e.g. 14:05 becomes
            // 02:05 PM.
            Time = now.ToString(ModuleService.Is24HourFormat ? "HH:mm" : "hh:mm tt");
        }
    }
}
