/*
 * Immutable record pairing a code string with the time it expires.
 */
using System;

namespace DraneTro.Contracts.Printer;

public record DeviceCodeDto(string Code, DateTime ExpiresAt);
