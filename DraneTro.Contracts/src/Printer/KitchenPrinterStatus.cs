namespace DraneTro.Contracts.Printer;
