namespace DraneTro.Contracts.Reports;
