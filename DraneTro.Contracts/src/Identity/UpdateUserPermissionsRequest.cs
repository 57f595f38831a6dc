/*
 * Carries one Permission value for updating a user's permissions.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Identity;

public record UpdateUserPermissionsRequest(Permission Permissions);
