namespace DraneTro.Contracts.Identity;

/// <summary>How a POS client's identity key is held: in the clear or only as a hash.</summary>
public enum PosClientIdentityMode
{
    Absolute,
    Hashed
}
