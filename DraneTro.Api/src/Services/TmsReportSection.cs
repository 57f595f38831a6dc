/*
 * Names the five sections of the Tms report, from reservations to performance.
 */
namespace DraneTro.Api.Services;

public enum TmsReportSection { Reservations, PeakHours, Tables, Cancellations, Performance }
