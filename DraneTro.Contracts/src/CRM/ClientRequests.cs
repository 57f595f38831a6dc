using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.CRM;

/// <summary>
/// Один адрес клиента. Структурные поля — то, что нужно курьерке для маршрута:
/// улица + дом + кв + подъезд + район. Карточка редактируется в modal'е CRM,
/// payload приходит всем адресом вместе через replace-all в UpdateClientRequest.
/// </summary>
public record ClientAddressRequest(
    [Required]
    string Street,
    [Required]
    string HouseNumber,
    string? City = null,
    string? Label = null,
    string? Flat = null,
    string? EntryInfo = null,
    string? Region = null,
    string? PostalCode = null,
    string? CountryCode = null,
    string? Notes = null,
    bool IsPrimary = false);

/// <summary>
/// Создаёт клиента. Если клиент уже есть с тем же телефоном — сервер
/// возвращает 409 Conflict. Чтобы повторно «создать», сначала не должно быть
/// совпадений — клиент идёт по совету найти существующего через search.
///
/// Поля телефонов/адресов/тегов на create'е опциональны — можно создать
/// «пустую» карточку (cashier кидает имя + телефон + отправляет дальше).
/// </summary>
public record CreateClientRequest(
    [Required]
    string FirstName,
    string? LastName = null,
    string? Email = null,
    string? Notes = null,
    IReadOnlyList<ClientPhoneRequest>? Phones = null,
    IReadOnlyList<ClientAddressRequest>? Addresses = null,
    /// <summary>GUIDs из <c>client_tag_def</c>. Сервер привязывает найденные.</summary>
    IReadOnlyList<Guid>? TagIds = null,
    /// <summary>Сервис 1.6: компания-плательщик.</summary>
    string? CompanyName = null,
    /// <summary>ИНН / RUC.</summary>
    string? TaxId = null,
    /// <summary>Сервис 1.6: копии фискальных счетов на <see cref="InvoiceEmail"/>.</summary>
    bool? SendInvoiceCopies = null,
    string? InvoiceEmail = null);

/// <summary>
/// Полная замена карточки клиента. FirstName обязательно. Phones/Addresses/TagIds —
/// если пришли, полностью replace предыдущие (экранная модель простее: кассир
/// видит всё текущее и шлёт целиком — для 1-5 телефонов/адресов накладно не).
/// </summary>
public record UpdateClientRequest(
    [Required]
    string FirstName,
    string? LastName = null,
    string? Email = null,
    string? Notes = null,
    bool IsActive = true,
    IReadOnlyList<ClientPhoneRequest>? Phones = null,
    IReadOnlyList<ClientAddressRequest>? Addresses = null,
    IReadOnlyList<Guid>? TagIds = null,
    /// <summary>Сервис 1.6: компания-плательщик. null = не трогать.</summary>
    string? CompanyName = null,
    /// <summary>ИНН / RUC. null = не трогать.</summary>
    string? TaxId = null,
    /// <summary>Сервис 1.6: копии фискальных счетов на <see cref="InvoiceEmail"/>. null = не трогать.</summary>
    bool? SendInvoiceCopies = null,
    string? InvoiceEmail = null);
