/*
 * Carries the single UserStatus value for a user status change.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.Identity;

public record ChangeUserStatusRequest([Required] UserStatus Status);
