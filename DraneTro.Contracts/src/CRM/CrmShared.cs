/*
 * Immutable positional records carry a client's phones, addresses and tags, and compare by value.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.CRM;

public record ClientPhoneDto(Guid Id, string Number, string? Description, bool IsPrimary);
/// <summary>
/// Street, City and CountryCode are the only non-nullable strings.
/// </summary>
public record ClientAddressDto(Guid Id, string? Label, string Street, string? HouseNumber,
    string? Flat, string? EntryInfo, string City, string? Region, string? PostalCode,
    string CountryCode, string? Notes, bool IsPrimary);
public record ClientTagDto(Guid Id, string Name, string? Colour);
