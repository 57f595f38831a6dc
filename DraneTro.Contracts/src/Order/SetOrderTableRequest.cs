/*
 * Table assignment request whose table id, table name and pager number each default to null.
 */
namespace DraneTro.Contracts.Order;

public record SetOrderTableRequest(Guid? TableId = null, string? TableName = null, int? PagerNumber = null);
