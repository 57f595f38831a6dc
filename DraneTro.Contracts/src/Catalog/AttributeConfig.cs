/*
 * Defines catalog attribute definitions and the settings that govern them, including breakfast and
 * lunch windows checked against local time. A schedule tests the weekday bit, then compares
 * minutes since midnight; the attribute settings bundle two schedules with flags, and the config
 * pairs the definitions with those settings.
 */
namespace DraneTro.Contracts.Catalog;

public record AttributeDefinitionDto(long Flag, string Key, string Name, string Description, bool Enabled);

/// <summary>
/// Days is a bit-mask: bit 0 = Monday … bit 6 = Sunday.
/// Times are minutes-since-midnight in the shop's local time.
/// </summary>
public record ScheduleSettingsDto(int Days, int StartMinutes, int EndMinutes,
    OutOfWindowBehavior OutOfWindow)
{
    /// <summary>
    /// Maps .NET's Sunday-first numbering onto the Monday-first mask: Monday (1) gives bit 0,
    /// Saturday (6) gives 5, Sunday gives 6.
    /// </summary>
    private static int DayBit(DayOfWeek d) => d == DayOfWeek.Sunday ? 6 : (int)d - 1;

    public bool IsOpenAt(DateTime localNow)
    {
        if ((Days & (1 << DayBit(localNow.DayOfWeek))) == 0) return false;
        int t = localNow.Hour * 60 + localNow.Minute;
        // Start is inclusive and end exclusive, so with the defaults 11:00 falls in lunch, not
        // breakfast.
        return t >= StartMinutes && t < EndMinutes;
    }

    /// <summary>
    /// For example, 390 minutes formats as "06:30".
    /// </summary>
    public string StartTimeLabel => $"{StartMinutes / 60:D2}:{StartMinutes % 60:D2}";
}

public record AttributeSettingsDto(bool ManualPriceMandatory,
                         ScheduleSettingsDto Breakfast, ScheduleSettingsDto Lunch,
                         bool AgeConfirmationRequired = false,
                         OutOfWindowBehavior ComplexUnavailable = OutOfWindowBehavior.DisabledWithNote)
{
    /// <summary>
    /// Breakfast runs 06:00–11:00 and lunch 11:00–15:00 every day.
    /// </summary>
    public static AttributeSettingsDto Default() => new(
        ManualPriceMandatory: false,
        Breakfast: new(AllDaysBits, 6 * 60, 11 * 60, OutOfWindowBehavior.DisabledWithNote),
        Lunch: new(AllDaysBits, 11 * 60, 15 * 60, OutOfWindowBehavior.DisabledWithNote));
    /// <summary>
    /// Equals 127, with bits 0 through 6 set.
    /// </summary>
    private const int AllDaysBits = (1 << 7) - 1;   // Mon–Sun
}

public record AttributeConfigDto(
    IReadOnlyList<AttributeDefinitionDto> Definitions,
    AttributeSettingsDto Settings);

public record UpdateEnabledAttributesRequest(long EnabledAttributes);
