/*
 * Names the five sections of the Kds report, covering cooking times, cooks, stations and prep.
 */
namespace DraneTro.Api.Services;

public enum KdsReportSection { CookingTime, Cooks, Stations, Bottleneck, ItemPrep }
