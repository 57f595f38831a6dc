using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.ViewModels.Payment;

/// <summary>
/// Pure label/icon mapping for the payment methods.
/// Wire values live on <see cref="PaymentMethod"/> (contracts); the labels are
/// localized and icons are bundled image file names.
/// </summary>
public static class PaymentMethods
{
    /// <summary>
    /// Localized label for a payment method via resource keys; unknown methods
    /// fall back to the enum name.
    /// </summary>
    public static string Label(ILocalizationService loc, PaymentMethod method)
        => method switch
        {
            PaymentMethod.Cash => loc["orders.pay.cash"],
            PaymentMethod.CreditCard => loc["orders.pay.card"],
            PaymentMethod.DebitCard => loc["orders.pay.debit"],
            PaymentMethod.MobilePayment => loc["orders.pay.online"],
            PaymentMethod.Deferred => loc["orders.pay.deferred"],
            PaymentMethod.Voucher => loc["orders.pay.voucher"],
            PaymentMethod.CashOnDelivery => loc["orders.pay.cashOnDelivery"],
            PaymentMethod.CardOnDelivery => loc["orders.pay.cardOnDelivery"],
            PaymentMethod.Marketplace => loc["orders.pay.marketplace"],
            PaymentMethod.OnlinePayment => loc["orders.pay.onlinePayment"],
            _ => method.ToString(),
        };

    /// <summary>Bundled icon file name per method.</summary>
    public static string Icon(PaymentMethod method)
        => method switch
        {
            PaymentMethod.Cash or PaymentMethod.CashOnDelivery => Icons.Cash,
            PaymentMethod.CreditCard or PaymentMethod.DebitCard or PaymentMethod.CardOnDelivery => Icons.CreditCard,
            PaymentMethod.MobilePayment or PaymentMethod.OnlinePayment => Icons.Smartphone,
            PaymentMethod.Deferred => Icons.Clock,
            _ => Icons.Tag,
        };

    /// <summary>Filenames of the icon assets in use here.</summary>
    public static class Icons
    {
        /// <summary>
        /// Cash and CashOnDelivery share this file, so changing it changes both tiles.
        /// </summary>
        public const string Cash = "cash_icon.png";
        /// <summary>
        /// Card, Debit and CardOnDelivery all share this file.
        /// </summary>
        public const string CreditCard = "credit_card_icon.png";
        /// <summary>
        /// Online and OnlinePayment both use this file.
        /// </summary>
        public const string Smartphone = "smartphone_icon.png";
        public const string Clock = "clock_icon.png";
        /// <summary>
        /// Tag is the fallback icon. Voucher, Marketplace and any method not matched in Icon get
        /// it, so a new enum member shows a tag until it is mapped. Renaming any of these files
        /// requires renaming the bundled asset with the same name.
        /// </summary>
        public const string Tag = "tag_icon.png";
        public const string Receipt = "receipt_text_icon.png";
    }
}
