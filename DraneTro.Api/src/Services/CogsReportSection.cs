/*
 * Names the two sections of the Cogs report: items and products.
 */
namespace DraneTro.Api.Services;

public enum CogsReportSection { Items, Products }
