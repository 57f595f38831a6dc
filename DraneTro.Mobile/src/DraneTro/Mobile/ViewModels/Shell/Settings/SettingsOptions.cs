/*
 * Picker entries that pair a theme or auto-lock mode with its display label.
 */
using Microsoft.Maui.ApplicationModel;
using DraneTro.Core.Services.Auth;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;

public sealed record ThemeOption(AppTheme Theme, string Label);

public sealed record AutoLockModeOption(DeviceAutoLockMode Mode, string Label);
