using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Catalog
{
    /// <summary>
    /// The numbers start at 1, so 0 matches no modifier type.
    /// </summary>
    public enum ModifierType
    {
        Addition = 1,
        Removal = 2,
        Substitution = 3
    }

    /// <summary>
    /// How a bundle component applies its default modifier: always (Fixed) or let the customer toggle at
    /// order time (AskAtOrder). The flag lives on the junction row, not on the shared <see cref="ModifierType"/>.
    /// </summary>
    public enum ComponentModifierMode
    {
        /// <summary>
        /// AskAtOrder is 0, so a component row with no mode set lets the customer choose.
        /// </summary>
        AskAtOrder = 0,
        Fixed = 1,
    }

    /// <summary>
    /// How a bundle component is priced: included in the bundle price (<see cref="None"/>), a flat addition
    /// (<see cref="Absolute"/>), or a markup over the component's natural price (<see cref="Percent"/>).
    /// </summary>
    public enum ComplexPriceMode
    {
        /// <summary>
        /// None is 0, so a component with no mode set is included in the bundle price.
        /// </summary>
        None = 0,
        Absolute = 1,
        Percent = 2,
    }

    /// <summary>Flags describing a menu item.</summary>
    [System.Flags]
    public enum MenuItemAttributes : long
    {
        /// <summary>
        /// This enum is backed by long; bits 0 to 10 are taken and the next free flag is 1L
        /// &lt;&lt; 11.
        /// </summary>
        None = 0,
        Available = 1L << 0,
        Favorite = 1L << 1,
        Vegan = 1L << 2,
        ManualPrice = 1L << 3,
        BackOfficeOnly = 1L << 4,
        BreakfastMenu = 1L << 5,
        LunchMenu = 1L << 6,
        AgeRestricted = 1L << 7,
        NonDiscountable = 1L << 8,
        Complex = 1L << 9,
        ComponentOnly = 1L << 10,
    }

    /// <summary>
    /// Values go over JSON as member names, so renaming a member breaks stored or sent data while
    /// renumbering does not.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum OfferItemStatus
    {
        Active = 1,
        Inactive = 2,
        Archived = 3,
    }

    /// <summary>How an item is shown outside its availability window.</summary>
    public enum OutOfWindowBehavior
    {
        /// <summary>
        /// Hidden is 0 and is the behaviour of an unset value.
        /// </summary>
        Hidden = 0,
        DisabledWithNote = 1,
    }
}
