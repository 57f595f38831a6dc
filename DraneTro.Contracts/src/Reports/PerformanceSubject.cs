/*
 * Lists the two subjects performance can be measured for: performer or table.
 */
namespace DraneTro.Contracts.Reports;

public enum PerformanceSubject
{
    Performer = 0,

    Table = 1,
}
