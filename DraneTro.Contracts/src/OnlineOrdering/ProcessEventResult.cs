namespace DraneTro.Contracts.OnlineOrdering;
