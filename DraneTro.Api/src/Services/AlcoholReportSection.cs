/*
 * Names the three sections of the alcohol report: categories, items and unmarked.
 */
namespace DraneTro.Api.Services;

public enum AlcoholReportSection { Categories, Items, Unmarked }
