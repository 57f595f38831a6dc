/*
 * Names the three staff report sections: shifts, shift hours and cashiers.
 */
namespace DraneTro.Api.Services;

public enum StaffReportSection { Shifts, ShiftHours, Cashiers }
