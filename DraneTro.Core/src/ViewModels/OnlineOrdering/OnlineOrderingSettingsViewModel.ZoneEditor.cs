/*
 * Models one delivery zone as an editable, observable row, and adds the P24 credential section to
 * the settings view model. A ZoneRow holds text inputs for postal codes and cities, a radius or
 * polygon shape, and price rules. Its change handlers push out-of-range values back into range and
 * re-announce the computed flags that depend on them. Rows are built from DeliveryZoneDto and
 * turned back into it. Clone and CopyFrom let the other part of the class edit a detached draft
 * and write it back. The P24 members empty the secret inputs after each load and successful save,
 * and allow saving only when both ids parse as positive numbers and each secret is either already
 * stored or typed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

public partial class OnlineOrderingSettingsViewModel
{
    /// <summary>
    /// Upper bound for LastOrderMinutes. Both its change handler and ToDto in the other part of the
    /// class clamp that value to 0..240.
    /// </summary>
    public const int MaxLastOrderMinutes = 240;

    /// <summary>§12: eine Zone mit eigenen PLZ-, Orts- und Entgeltregeln.</summary>
    public sealed partial class ZoneRow : ObservableObject
    {
        [ObservableProperty] private string _name = string.Empty;
        [ObservableProperty] private DeliveryZoneKind _kind;
        public bool IsPostalCodes => Kind == DeliveryZoneKind.PostalCodes;
        public bool IsRadius => Kind == DeliveryZoneKind.Radius;
        public bool IsPolygon => Kind == DeliveryZoneKind.Polygon;

        /// <summary>
        /// A polygon zone needs 3 to 200 corners, so 2 corners or 201 make it incomplete and
        /// IsValid false. For radius and postal-code zones this is always false.
        /// </summary>
        public bool PolygonIncomplete => IsPolygon && (Polygon.Count < 3 || Polygon.Count > 200);

        /// <summary>Standardradius einer neuen Zone, in Metern.</summary>
        public const int DefaultRadiusMeters = 3_000;

        public const int MinRadiusMeters = 100;

        /// <summary>Eine Zone, die weiter reicht, ist sinnlos: so weit fährt niemand aus.</summary>
        public const int MaxRadiusMeters = 50_000;

        public const int RadiusStepMeters = 100;

        /// <summary>
        /// OnRadiusMetersChanged clamps any assigned value to MinRadiusMeters..MaxRadiusMeters.
        /// </summary>
        [ObservableProperty] private int _radiusMeters = DefaultRadiusMeters;

        [ObservableProperty] private List<GeoPoint> _polygon = new();
        /// <summary>
        /// Assigning a new list instance, rather than changing the old one, is what makes the
        /// generated setter see a new value and run OnPolygonChanged.
        /// </summary>
        public void SetPolygon(IReadOnlyList<GeoPoint> points) =>
            Polygon = DeliveryZoneGeometry.Open(points).ToList();
        public void ClearPolygon() => Polygon = new();

        /// <summary>
        /// Kilometres for display: 3000 m gives 3. It is re-announced from OnRadiusMetersChanged.
        /// </summary>
        public decimal RadiusKm => (decimal)RadiusMeters / 1000m;
        [ObservableProperty] private string _postalCodes = string.Empty;
        [ObservableProperty] private string _cities = string.Empty;
        [ObservableProperty] private decimal _fee;
        [ObservableProperty] private decimal _minimumOrder;
        /// <summary>Ohne Angabe bekommt niemand eine kostenlose Lieferung.</summary>
        [ObservableProperty] private decimal? _freeDeliveryFrom;

        /// <summary>Ein eigener Minutenwert je Zone statt eines allgemeinen Lieferwerts (§24 Absatz 8).</summary>
        public const int MinEstimatedMinutes = 5;
        public const int MaxEstimatedMinutes = 600;
        [ObservableProperty] private int _estimatedMinutes = 45;

        /// <summary>
        /// A postal-code zone needs at least one postal code or city after Split. A radius zone
        /// needs a radius in range, and a polygon zone a complete polygon. Any other kind is
        /// invalid. A name made only of spaces fails.
        /// </summary>
        public bool IsValid =>
            Name.Trim().Length > 0
            && Fee >= 0
            && MinimumOrder >= 0
            && Kind switch
            {
                DeliveryZoneKind.PostalCodes =>
                    Split(PostalCodes).Count > 0 || Split(Cities).Count > 0,
                DeliveryZoneKind.Radius => RadiusMeters is >= MinRadiusMeters and <= MaxRadiusMeters,
                DeliveryZoneKind.Polygon => !PolygonIncomplete,
                _ => false
            };

        /// <summary>Liegt eine PLZ vor, zählen die Orte nicht (§14 Absatz 2).</summary>
        public bool CitiesIgnored =>
            IsPostalCodes && Split(Cities).Count > 0
            && OnlineOrderingRules.HasPostalCodes(ToDto());

        /// <summary>
        /// The copy goes through the untrimmed DTO, so it keeps the name as typed and keeps radius
        /// and polygon even when the kind does not use them. A draft can therefore switch kinds and
        /// back without losing the other shape.
        /// </summary>
        public ZoneRow Clone() => From(ToDtoUntrimmed());

        private DeliveryZoneDto ToDtoUntrimmed() => new(
            Name, Split(PostalCodes), Split(Cities), Fee, MinimumOrder,
            FreeDeliveryFrom, EstimatedMinutes, Kind, RadiusMeters, Polygon.ToList());

        /// <summary>
        /// Die Zone kommt aus der Liste, nicht aus der Eingabe: der Entwurf in <see cref="OnlineOrderingSettingsViewModel.EditingZone"/> schreibt hier hinein.
        /// </summary>
        public void CopyFrom(ZoneRow other)
        {
            Name = other.Name;
            Kind = other.Kind;
            RadiusMeters = other.RadiusMeters;
            // Copying the list keeps the listed row and the draft from sharing one polygon list.
            Polygon = other.Polygon.ToList();
            PostalCodes = other.PostalCodes;
            Cities = other.Cities;
            Fee = other.Fee;
            MinimumOrder = other.MinimumOrder;
            FreeDeliveryFrom = other.FreeDeliveryFrom;
            EstimatedMinutes = other.EstimatedMinutes;
        }

        /// <summary>
        /// Postal codes and cities are joined back into comma-separated input text. A missing
        /// radius falls back to DefaultRadiusMeters, so a stored polygon zone switched to radius
        /// starts at 3000 m.
        /// </summary>
        public static ZoneRow From(DeliveryZoneDto z) => new()
        {
            Name = z.Name,
            PostalCodes = string.Join(", ", z.PostalCodes),
            Cities = string.Join(", ", z.Cities),
            Fee = z.Fee,
            MinimumOrder = z.MinimumOrder,
            FreeDeliveryFrom = z.FreeDeliveryFrom,
            EstimatedMinutes = z.EstimatedMinutes,
            Kind = z.Kind,
            RadiusMeters = z.RadiusMeters ?? DefaultRadiusMeters,
            Polygon = DeliveryZoneGeometry.Open(z.Polygon).ToList()
        };

        /// <summary>
        /// Builds the stored form. The name is trimmed, and postal codes and cities are kept only
        /// for postal-code zones, the radius only for radius zones and the polygon only for polygon
        /// zones, so data of unused kinds is dropped on save. Example: EstimatedMinutes 700 is sent
        /// as 600.
        /// </summary>
        public DeliveryZoneDto ToDto()
        {
            var name = Name.Trim();
            var postal = IsPostalCodes ? Split(PostalCodes) : new();
            var cities = IsPostalCodes ? Split(Cities) : new();
            // A threshold of 0 or less, or none, is sent as null.
            var freeFrom = FreeDeliveryFrom is > 0 ? FreeDeliveryFrom : null;
            var minutes = Math.Clamp(EstimatedMinutes, MinEstimatedMinutes, MaxEstimatedMinutes);
            var radius = IsRadius
                ? (int?)Math.Clamp(RadiusMeters, MinRadiusMeters, MaxRadiusMeters)
                : null;

            return new(name, postal, cities, Fee, MinimumOrder, freeFrom, minutes,
                Kind, radius,
                IsPolygon ? Polygon.ToList() : null);
        }

        /// <summary>
        /// Splits on comma, semicolon or newline, trims each entry and drops empty and exact
        /// duplicate entries. "10115; 10117,\n10115" gives ["10115", "10117"].
        /// </summary>
        internal static List<string> Split(string value) =>
            value.Split([',', ';', '\n'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Distinct().ToList();

        /// <summary>
        /// The Is* flags and the checks built on them are computed, not stored, so a kind change
        /// must announce each one for bound views to update.
        /// </summary>
        partial void OnKindChanged(DeliveryZoneKind value)
        {
            OnPropertyChanged(nameof(IsPostalCodes));
            OnPropertyChanged(nameof(IsRadius));
            OnPropertyChanged(nameof(IsPolygon));
            OnPropertyChanged(nameof(PolygonIncomplete));
            OnPropertyChanged(nameof(CitiesIgnored));
            OnPropertyChanged(nameof(IsValid));
        }

        /// <summary>
        /// Assigning the clamped value re-enters this handler with an in-range value, and only that
        /// second pass announces RadiusKm. For example, 60000 becomes 50000 and RadiusKm then reads
        /// 50.
        /// </summary>
        partial void OnRadiusMetersChanged(int value)
        {
            var clamped = Math.Clamp(value, MinRadiusMeters, MaxRadiusMeters);
            if (clamped != value)
            {
                RadiusMeters = clamped;
                return;
            }
            OnPropertyChanged(nameof(RadiusKm));
        }

        partial void OnPolygonChanged(List<GeoPoint> value)
        {
            OnPropertyChanged(nameof(PolygonIncomplete));
            OnPropertyChanged(nameof(IsValid));
        }

        partial void OnNameChanged(string value) => OnPropertyChanged(nameof(IsValid));

        partial void OnPostalCodesChanged(string value)
        {
            OnPropertyChanged(nameof(CitiesIgnored));
            OnPropertyChanged(nameof(IsValid));
        }

        partial void OnCitiesChanged(string value)
        {
            OnPropertyChanged(nameof(CitiesIgnored));
            OnPropertyChanged(nameof(IsValid));
        }

        partial void OnFeeChanged(decimal value)
        {
            // Re-setting to 0 re-enters this handler with 0, which passes.
            if (value < 0) Fee = 0;
        }

        partial void OnMinimumOrderChanged(decimal value)
        {
            if (value < 0) MinimumOrder = 0;
        }

        partial void OnFreeDeliveryFromChanged(decimal? value)
        {
            // A zero or negative threshold is stored as null.
            if (value is <= 0) FreeDeliveryFrom = null;
        }

        partial void OnEstimatedMinutesChanged(int value)
        {
            var clamped = Math.Clamp(value, MinEstimatedMinutes, MaxEstimatedMinutes);
            // Keeps the value within 5..600 minutes, so 0 becomes 5.
            if (clamped != value) EstimatedMinutes = clamped;
        }
    }

    /// <summary>
    /// One shape for the map. Index is the zone's position in Zones, or for a new draft the index
    /// it will get. RadiusMeters is set only for radius zones, and Selected marks the highlighted
    /// shape.
    /// </summary>
    public sealed record ZoneShape(
        int Index,
        string Name,
        DeliveryZoneKind Kind,
        int? RadiusMeters,
        IReadOnlyList<GeoPoint> Polygon,
        bool Selected);

    /// <summary>
    /// Server-side credential status. CanSaveP24 reads its HasCrc and HasApiKey flags, so the
    /// setter re-announces it.
    /// </summary>
    [ObservableProperty] private P24CredentialStatusDto? _p24;
    partial void OnP24Changed(P24CredentialStatusDto? value) => OnPropertyChanged(nameof(CanSaveP24));
    [ObservableProperty] private P24Environment _p24Environment = P24Environment.Production;

    [ObservableProperty] private string _p24MerchantId = string.Empty;
    [ObservableProperty] private string _p24PosId = string.Empty;
    [ObservableProperty] private string _p24Crc = string.Empty;
    [ObservableProperty] private string _p24ApiKey = string.Empty;

    partial void OnP24MerchantIdChanged(string value) => OnPropertyChanged(nameof(CanSaveP24));
    partial void OnP24PosIdChanged(string value) => OnPropertyChanged(nameof(CanSaveP24));
    partial void OnP24CrcChanged(string value) => OnPropertyChanged(nameof(CanSaveP24));
    partial void OnP24ApiKeyChanged(string value) => OnPropertyChanged(nameof(CanSaveP24));
    partial void OnIsSavingP24Changed(bool value) => OnPropertyChanged(nameof(CanSaveP24));

    /// <summary>
    /// True only when the module currency is one of these four codes.
    /// </summary>
    public bool CurrencySupportsP24 => _modules.Currency is "PLN" or "EUR" or "GBP" or "CZK";

    /// <summary>Gespeicherte Geheimnisse müssen nicht neu eingegeben werden.</summary>
    public bool CanSaveP24 =>
        !IsSavingP24
        && int.TryParse(P24MerchantId, out var merchantId) && merchantId > 0
        && int.TryParse(P24PosId, out var posId) && posId > 0
        && (P24 is { HasCrc: true } || P24Crc.Trim().Length > 0)
        && (P24 is { HasApiKey: true } || P24ApiKey.Trim().Length > 0);

    /// <summary>
    /// Copies the status into the inputs. The CRC and API key inputs are always emptied, so a
    /// stored secret is never shown again, and a blank input is sent as null on the next save.
    /// </summary>
    private void ApplyP24(P24CredentialStatusDto? status)
    {
        P24 = status;
        P24Environment = status?.Environment ?? P24Environment.Production;
        P24MerchantId = status?.MerchantId?.ToString() ?? string.Empty;
        P24PosId = status?.PosId?.ToString() ?? string.Empty;
        P24Crc = string.Empty;
        P24ApiKey = string.Empty;
    }

    /// <summary>
    /// CanSaveP24 is checked again here, so the int.Parse calls below only see text that has
    /// already parsed as a positive number. Blank secrets go out as null, which CanSaveP24 allows
    /// only when the status reports them as stored.
    /// </summary>
    public async Task<bool> SaveP24Async()
    {
        if (!CanSaveP24) return false;
        IsSavingP24 = true;
        P24Error = null;
        P24TestResult = null;
        var result = await _orders.SaveP24Async(new SaveP24CredentialRequest(
            P24Environment,
            int.Parse(P24MerchantId),
            int.Parse(P24PosId),
            P24Crc.Trim().Length > 0 ? P24Crc.Trim() : null,
            P24ApiKey.Trim().Length > 0 ? P24ApiKey.Trim() : null));
        // Cleared before the result is examined, so the busy state ends on success and on failure
        // alike.
        IsSavingP24 = false;
        if (!result.IsSuccess)
        {
            P24Error = result.ErrorMessage;
            return false;
        }
        // The returned status replaces the inputs, which also empties the typed secrets.
        ApplyP24(result.Data);
        return true;
    }

    /// <summary>
    /// Runs the server test and turns a failed call into a negative result carrying the error
    /// message. It then reloads the credential status, and if that reload fails the previous status
    /// stays.
    /// </summary>
    public async Task TestP24Async()
    {
        IsTestingP24 = true;
        P24TestResult = null;
        var result = await _orders.TestP24Async();
        IsTestingP24 = false;
        P24TestResult = result.IsSuccess ? result.Data : new P24TestResultDto(false, result.ErrorMessage);
        var status = await _orders.GetP24Async();
        if (status.IsSuccess) P24 = status.Data;
    }
}
