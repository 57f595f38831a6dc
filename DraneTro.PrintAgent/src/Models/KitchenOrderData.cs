namespace DraneTro.PrintAgent.Models;

public class KitchenOrderData
{
    public int OrderNumber { get; set; }
    /// <summary>
    /// OrderLabel sits alongside the numeric OrderNumber, so either may be shown.
    /// </summary>
    public string? OrderLabel { get; set; }
    public string? TableName { get; set; }
    public DateTime SubmittedAt { get; set; }
    public DateTime? ScheduledStartAt { get; set; }
    public string? StationName { get; set; }
    public List<KitchenItem> Items { get; set; } = new();

    /// <summary>Till user behind the ticket (KDS body row); null/empty → row omitted.</summary>
    public string? CreatedByName { get; set; }

    /// <summary>Course-firing fields; both default to "no signal". <see cref="ActiveCourse"/> is the
    /// lowest station course still held back; <see cref="IsCourseStart"/> marks the ticket for the
    /// course that is now firing.</summary>
    public int? ActiveCourse { get; set; }
    /// <summary>
    /// False means no course-start signal; it can be set without ActiveCourse.
    /// </summary>
    public bool IsCourseStart { get; set; }
}

public class KitchenItem
{
    public string Name { get; set; } = string.Empty;
    public int Quantity { get; set; }
    public string? Station { get; set; }
    public string? Note { get; set; }
    /// <summary>
    /// Modifiers are plain names with no prices, unlike pre-check modifiers.
    /// </summary>
    public List<string> Modifiers { get; set; } = new();
    /// <summary>Course ordinal for course firing; null/0 = no course.</summary>
    public int? Course { get; set; }
}
