/*
 * Declares immutable request and response records for identity operations: editing a user's
 * profile, changing a password, setting staff credentials and a PIN, reading a user's details, and
 * checking whether a user name and email are available. Each record takes all its values through
 * one constructor, exposes them as init-only properties, and has a matching Deconstruct so callers
 * can unpack it positionally. As records, they compare by value over every property and can be
 * copied with with-expressions. None holds logic or shared state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;


namespace DraneTro.Contracts.Identity;

public record UpdateUserRequest
{
    /// <summary>
    /// [Required] is on the constructor parameters, not the properties, so only validators that
    /// read constructor parameter attributes see it.
    /// </summary>
    public UpdateUserRequest([Required] string UserName, [Required] string FirstName, [Required] string LastName)
    {
        this.UserName = UserName;
        this.FirstName = FirstName;
        this.LastName = LastName;
    }

    public string UserName { get; init; }
    public string FirstName { get; init; }
    public string LastName { get; init; }

    /// <summary>
    /// Lets a caller write var (userName, firstName, lastName) = request; the out order matches the
    /// constructor's parameter order.
    /// </summary>
    public void Deconstruct(out string UserName, out string FirstName, out string LastName)
    {
        UserName = this.UserName;
        FirstName = this.FirstName;
        LastName = this.LastName;
    }
}

public record ChangePasswordRequest
{
    /// <summary>
    /// Nothing here checks that NewPassword differs from CurrentPassword or meets any rule; the
    /// record only carries both values.
    /// </summary>
    public ChangePasswordRequest([Required] string CurrentPassword, [Required] string NewPassword)
    {
        this.CurrentPassword = CurrentPassword;
        this.NewPassword = NewPassword;
    }

    public string CurrentPassword { get; init; }
    public string NewPassword { get; init; }

    public void Deconstruct(out string CurrentPassword, out string NewPassword)
    {
        CurrentPassword = this.CurrentPassword;
        NewPassword = this.NewPassword;
    }
}

public record SetStaffCredentialsRequest
{
    /// <summary>
    /// Unlike the two records above, neither parameter has [Required], so a null or empty StaffId
    /// or Pin passes through this type unchanged.
    /// </summary>
    public SetStaffCredentialsRequest(string StaffId, string Pin)
    {
        this.StaffId = StaffId;
        this.Pin = Pin;
    }

    public string StaffId { get; init; }
    public string Pin { get; init; }

    public void Deconstruct(out string StaffId, out string Pin)
    {
        StaffId = this.StaffId;
        Pin = this.Pin;
    }
}

public record SetPinRequest
{
    /// <summary>
    /// Only the PIN is carried; which user it applies to is not part of this record.
    /// </summary>
    public SetPinRequest(string Pin)
    {
        this.Pin = Pin;
    }

    public string Pin { get; init; }

    public void Deconstruct(out string Pin)
    {
        Pin = this.Pin;
    }
}

public record UserDto
{
    /// <summary>
    /// RoleId and RoleName are nullable, so a user can have no role, while RoleLevel is a plain int
    /// with no null case.
    /// </summary>
    public UserDto(
        Guid Id,
        Guid OrganizationId,
        string Email,
        string UserName,
        string FirstName,
        string LastName,
        Guid? RoleId,
        string? RoleName,
        int RoleLevel,
        Permission Permissions,
        IReadOnlyList<string> PermissionNames,
        UserStatus Status,
        DateTime CreatedAt,
        string? StaffId,
        bool HasPin)
    {
        this.Id = Id;
        this.OrganizationId = OrganizationId;
        this.Email = Email;
        this.UserName = UserName;
        this.FirstName = FirstName;
        this.LastName = LastName;
        this.RoleId = RoleId;
        this.RoleName = RoleName;
        this.RoleLevel = RoleLevel;
        this.Permissions = Permissions;
        this.PermissionNames = PermissionNames;
        this.Status = Status;
        this.CreatedAt = CreatedAt;
        this.StaffId = StaffId;
        this.HasPin = HasPin;
    }

    public Guid Id { get; init; }
    public Guid OrganizationId { get; init; }
    public string Email { get; init; }
    public string UserName { get; init; }
    public string FirstName { get; init; }
    public string LastName { get; init; }
    public Guid? RoleId { get; init; }
    public string? RoleName { get; init; }
    public int RoleLevel { get; init; }
    public Permission Permissions { get; init; }
    /// <summary>
    /// Record equality compares this list by reference, so two UserDto values whose lists hold the
    /// same names in different instances are not equal.
    /// </summary>
    public IReadOnlyList<string> PermissionNames { get; init; }
    public UserStatus Status { get; init; }
    public DateTime CreatedAt { get; init; }
    public string? StaffId { get; init; }
    /// <summary>
    /// Reports only whether a PIN is set; the PIN itself is not part of this record.
    /// </summary>
    public bool HasPin { get; init; }

    public void Deconstruct(
        out Guid Id,
        out Guid OrganizationId,
        out string Email,
        out string UserName,
        out string FirstName,
        out string LastName,
        out Guid? RoleId,
        out string? RoleName,
        out int RoleLevel,
        out Permission Permissions,
        out IReadOnlyList<string> PermissionNames,
        out UserStatus Status,
        out DateTime CreatedAt,
        out string? StaffId,
        out bool HasPin)
    {
        Id = this.Id;
        OrganizationId = this.OrganizationId;
        Email = this.Email;
        UserName = this.UserName;
        FirstName = this.FirstName;
        LastName = this.LastName;
        RoleId = this.RoleId;
        RoleName = this.RoleName;
        RoleLevel = this.RoleLevel;
        Permissions = this.Permissions;
        PermissionNames = this.PermissionNames;
        Status = this.Status;
        CreatedAt = this.CreatedAt;
        StaffId = this.StaffId;
        HasPin = this.HasPin;
    }
}

public record CheckUserUniqueRequest
{
    public CheckUserUniqueRequest(string UserName, string Email)
    {
        this.UserName = UserName;
        this.Email = Email;
    }

    public string UserName { get; init; }
    public string Email { get; init; }

    public void Deconstruct(out string UserName, out string Email)
    {
        UserName = this.UserName;
        Email = this.Email;
    }
}

public record CheckUserUniqueResponse
{
    public CheckUserUniqueResponse(bool UserNameAvailable, bool EmailAvailable)
    {
        this.UserNameAvailable = UserNameAvailable;
        this.EmailAvailable = EmailAvailable;
    }

    /// <summary>
    /// Each field gets its own flag, so false here with EmailAvailable true means only the user
    /// name is taken.
    /// </summary>
    public bool UserNameAvailable { get; init; }
    public bool EmailAvailable { get; init; }

    public void Deconstruct(out bool UserNameAvailable, out bool EmailAvailable)
    {
        UserNameAvailable = this.UserNameAvailable;
        EmailAvailable = this.EmailAvailable;
    }
}
