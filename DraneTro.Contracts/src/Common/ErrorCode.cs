using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Common
{
    // Serialized as strings (not numbers) so enum values can't be confused with stray integers.
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ErrorCode
    {
        /// <summary>
        /// Members are listed by area, not by number (NoData is 7 but sits near the top). Because
        /// the JSON form is the member name, renaming one breaks clients, and a number must never
        /// be reused.
        /// </summary>
        None                            = 0,
        NoData                          = 7,
        ValidationError                 = 1,
        NotFound                        = 2,
        Conflict                        = 3,
        Unauthorized                    = 4,
        Forbidden                       = 5,
        InternalError                   = 6,
        NetworkUnreachable              = 8,
        DependencyUnavailable           = 9,
        TooManyRequests                 = 10,

        /// <summary>
        /// The numbers are grouped in hundreds by area: 100 auth, 200 catalog, 300 orders and
        /// invoicing, 400 kitchen, 500 floor plan, 600 printing, 700 inventory, 800 CRM, 900
        /// delivery, 1000 online ordering.
        /// </summary>
        InvalidCredentials              = 100,
        TokenExpired                    = 101,
        InvalidToken                    = 102,
        UserAlreadyExists               = 103,
        OrganizationNotFound            = 104,
        DeviceNotFound                  = 105,
        DeviceAlreadyAuthorized         = 106,
        AuthorizationExpired            = 107,
        AuthorizationAlreadyApproved    = 108,
        UserNameAlreadyExists           = 109,
        UserBlocked                     = 110,
        UserRevoked                     = 111,
        /// <summary>Sign-in by a registered user who is still awaiting approval.</summary>
        UserPending                     = 120,
        /// <summary>
        /// After UserPending took 120, auth codes run on from 121; the next free value is 134.
        /// </summary>
        TokenRevoked                    = 112,
        SettingNotFound                 = 113,
        RoleNotFound                    = 114,
        RoleNameAlreadyExists           = 115,
        CannotModifySystemRole          = 116,
        InsufficientRoleLevel           = 117,
        RoleInUse                       = 118,
        OwnerAlreadyExists              = 119,
        PinLoginRequiresActiveSession   = 121,
        PinLoginSessionExpired          = 122,
        EmailConfirmationTokenInvalid   = 123,
        PasswordResetTokenInvalid       = 124,
        UserRequest                     = 125,
        FeedbackSubmissionFailed        = 126,
        SubscriptionNotFound            = 127,
        UserLimitExceeded               = 128,
        DeviceLimitExceeded             = 129,
        InvalidStaffPin                 = 130,
        OfflineSignInNotEnabled         = 131,
        DeviceIdRequired                = 132,
        /// <summary>The refresh token was issued to another device.</summary>
        RefreshTokenDeviceMismatch      = 133,

        CategoryNotFound                = 200,
        /// <summary>
        /// The category codes continue from 232.
        /// </summary>
        OfferItemNotFound                 = 201,
        ModifierNotFound                = 202,
        DuplicateCategoryName           = 203,
        CategoryHasItems                = 204,
        SubcategoryNotFound             = 205,
        DuplicateSubcategoryName        = 206,
        SubcategoryHasItems             = 207,
        SubcategoryCategoryMismatch     = 208,
        CategoryHasSubcategories        = 209,
        MeasurementUnitNotFound         = 210,
        DuplicateMeasurementUnitName    = 211,
        MeasurementUnitInUse            = 212,
        VariantNotFound                 = 213,
        DuplicateVariantName            = 214,
        ImageUploadFailed               = 215,
        InvalidImageFormat              = 216,
        ModifierGroupNotFound           = 217,
        AllergenNotFound                = 218,
        DuplicateAllergenName           = 219,
        StationNotFound                 = 220,
        DuplicateStationName            = 221,
        StationInUse                    = 222,
        TaxNotFound                     = 223,
        TaxInUse                        = 224,
        DuplicateTaxName                = 225,
        ImageRecognitionFailed          = 226,
        InvalidUnitFactor               = 227,
        SystemUnitNotEditable           = 228,
        BaseUnitNotFound                = 229,
        UnitCycleDetected               = 230,
        UnitUsedAsBaseUnit              = 231,

        /// <summary>
        /// Order and invoicing codes share the 300 block and have run up to 355; the next free
        /// value is 356.
        /// </summary>
        OrderNotFound                   = 300,
        InvalidOrderStatus              = 301,
        PaymentFailed                   = 302,
        DiscountNotFound                = 303,
        DiscountInUse                   = 304,
        InvalidDiscountValue            = 305,
        ReceiptNotFound                 = 306,
        ReceiptAlreadyPaid              = 307,
        ReceiptAmountInvalid            = 308,
        VoucherNotFound                 = 309,
        VoucherExpired                  = 310,
        VoucherExhausted                = 311,
        VoucherInactive                 = 312,
        VoucherItemNotInOrder           = 313,
        DuplicateVoucherCode            = 314,
        VoucherInUse                    = 315,
        ReceiptNotPaidHere              = 316,
        TaxResolutionFailed             = 317,
        /// <summary>Invoice issuance: the location has no invoice series for the sales year.</summary>
        InvoiceSeriesMissing            = 318,
        /// <summary>Invoice issuance: an order that is missing, archived, or on another location.</summary>
        InvoiceOrderNotInvoiceable      = 319,
        /// <summary>Invoice issuance: a picked order already sits on an issued invoice.</summary>
        OrderAlreadyInvoiced            = 320,
        /// <summary>Invoice issuance: the buyer data is invalid.</summary>
        InvoiceBuyerInvalid             = 321,
        /// <summary>Invoice issuance: the seller tax data the organization holds is incomplete.</summary>
        InvoiceSellerIncomplete         = 322,
        /// <summary>Invoice issuance: the number is allocated already.</summary>
        InvoiceNumberTaken              = 323,
        /// <summary>Invoice issuance: an invoice number does not match the location series format.</summary>
        InvoiceNumberFormatInvalid      = 324,
        /// <summary>An invoice does not exist.</summary>
        InvoiceNotFound                 = 325,
        /// <summary>The buyer NIP does not fit the buyer kind of the document.</summary>
        InvoiceParagonNipMismatch       = 326,
        /// <summary>The correction does not fit the document it corrects.</summary>
        InvoiceCorrectionInvalid        = 327,
        /// <summary>An e-correction was asked for an original that KSeF does not carry.</summary>
        InvoiceOriginalNotInKsef        = 328,
        /// <summary>The issued invoice turned out not to be a valid FA(3) document.</summary>
        InvoiceXmlInvalid               = 329,
        /// <summary>A KSeF retry was asked for a document the system is not holding aside.</summary>
        KsefSubmissionNotOnHold         = 330,
        /// <summary>The supplied KSeF credential is invalid.</summary>
        KsefCredentialInvalid           = 331,
        /// <summary>A KSeF credential test was asked while no credential is stored.</summary>
        KsefCredentialMissing           = 332,
        /// <summary>A KSeF connection could not be established.</summary>
        KsefConnectionFailed            = 333,
        /// <summary>No rendered PDF exists for the document.</summary>
        InvoicePdfNotAvailable          = 334,
        /// <summary>A UPO was asked for before KSeF accepted the document.</summary>
        InvoiceUpoNotAvailable          = 335,
        /// <summary>An invoice e-mail was asked for without a usable recipient.</summary>
        InvoiceEmailInvalid             = 336,
        /// <summary>A purchase invoice does not exist.</summary>
        PurchaseInvoiceNotFound         = 337,
        /// <summary>A purchase-invoice status does not fit where the document stands.</summary>
        PurchaseInvoiceStatusInvalid    = 338,
        /// <summary>A sales document may not be deleted at all - test documents are the only exception.</summary>
        InvoiceDeleteNotAllowed         = 339,
        /// <summary>The purchase invoice has no stored XML.</summary>
        PurchaseInvoiceXmlUnavailable   = 340,
        /// <summary>Purchase-invoice downloads have reached their limit.</summary>
        PurchaseInvoiceDownloadLimited  = 341,
        /// <summary>A document has reached its sending limit for e-mail.</summary>
        InvoiceEmailLimitReached        = 342,
        /// <summary>A supply plan is already on an issued document.</summary>
        InvoiceSupplyPlanAlreadyInvoiced = 343,
        /// <summary>A document line is invalid.</summary>
        InvoiceLineInvalid = 344,
        /// <summary>
        /// The alcohol declaration codes sit in the order block at 345 to 349.
        /// </summary>
        AlcoholDeclarationNotFound = 345,
        AlcoholDeclarationBlocked = 346,
        AlcoholDeclarationStateInvalid = 347,
        AlcoholDeclarationChanged = 348,
        AlcoholDeclarationSourceUnavailable = 349,
        /// <summary>
        /// A code stays defined even when its feature no longer produces it, so the number is never
        /// handed out again.
        /// </summary>
        LegacyRefundRetired             = 350,
        /// <summary>The order has rejected lines - acknowledge the rejection before paying, finalizing or revising it.</summary>
        OrderHasRejectedItems           = 351,
        AdultItemNotOffered             = 352,
        /// <summary>An age check was answered that is not pending.</summary>
        AgeCheckNotPending              = 353,
        /// <summary>A delayed course cannot be added once the kitchen has started cooking it, and a started course cannot be removed.</summary>
        CourseAlreadyStarted            = 354,
        OrderNotRevisable               = 355,

        /// <summary>
        /// The kitchen codes continue from 404.
        /// </summary>
        KitchenOrderNotFound            = 400,
        InvalidKitchenOrderStatus       = 401,
        KitchenItemNotFound             = 402,
        CookSessionNotFound             = 403,

        /// <summary>
        /// The floor plan codes continue from 506.
        /// </summary>
        FloorPlanNotFound               = 500,
        DuplicateFloorPlanName          = 501,
        FloorPlanHasTables               = 502,
        ReservationNotFound             = 503,
        ReservationConflict             = 504,
        TableUnavailabilityNotFound     = 505,

        /// <summary>
        /// The printing codes continue from 610.
        /// </summary>
        PrinterConfigNotFound           = 600,
        PrintJobNotFound                = 601,
        PrintJobAlreadyClaimed          = 602,
        PrintJobAlreadyCompleted        = 603,
        OrgPrintSettingsNotFound        = 604,
        InvalidAgentKey                 = 605,
        DeviceCodeNotFound              = 606,
        DeviceCodeExpired               = 607,
        DeviceCodeAlreadyUsed           = 608,
        /// <summary>A sales operation is refused because the fiscal day was not closed.</summary>
        FiscalDayNotClosed              = 609,

        /// <summary>
        /// The inventory codes continue from 735.
        /// </summary>
        ProductNotFound                 = 700,
        DuplicateProductName            = 701,
        DuplicateProductSku             = 702,
        SupplierNotFound                = 703,
        DuplicateSupplierName           = 704,
        SupplierInUse                   = 705,
        StockUnitNotFound               = 706,
        InvalidQuantity                 = 707,
        LotNotFound                     = 708,
        InsufficientStock               = 709,
        IncompatibleUnits               = 710,
        InvalidUnitPrice                = 711,
        StocktakeNotFound               = 712,
        StocktakeNotEditable            = 713,
        StocktakeLineNotFound           = 714,
        StocktakeAlreadyOpen            = 715,
        RecipeNotFound                  = 716,
        RecipeTargetInvalid             = 717,
        ShortfallNotFound               = 718,
        SupplyPlanNotFound              = 719,
        InvalidAlcoholPercent           = 720,
        ProductCategoryNotFound         = 721,
        StandardCategoryNotDeletable    = 722,
        ProductCategoryInUse            = 723,
        ProductCategoryInactive         = 724,
        DuplicateProductCategoryName    = 725,
        /// <summary>The product carries the "not allowed in recipes" attribute.</summary>
        ProductNotAllowedInRecipes      = 726,
        SupplierItemNotFound            = 727,
        DuplicateSupplierItem           = 728,
        SupplierItemUnitIncompatible    = 729,
        SupplierItemInUse               = 730,
        /// <summary>The AI invoice scan failed - provider unavailable, bad response, or a too-large file.</summary>
        InvoiceScanFailed               = 731,
        /// <summary>A scanned invoice line has no decision.</summary>
        InvoiceLineDecisionMissing      = 732,
        /// <summary>A stock line named a purchasing item bound to a different supplier.</summary>
        SupplierItemSupplierMismatch    = 733,
        /// <summary>A stock product is deactivated - it can be surfaced but not newly purchased or booked in.</summary>
        ProductInactive                 = 734,

        /// <summary>
        /// The CRM codes continue from 808.
        /// </summary>
        ClientNotFound                  = 800,
        ClientHasLinks                  = 801,
        DuplicateClientPhone            = 802,
        InvalidClientPhone              = 803,
        ClientCardAlreadyLinked         = 804,
        ClientContactRequired           = 805,
        InvalidClientEmail              = 806,
        InvalidClientTaxId              = 807,

        /// <summary>
        /// The delivery codes continue from 912.
        /// </summary>
        DeliveryConnectionNotFound      = 900,
        DeliveryProviderUnavailable     = 901,
        DeliveryConnectionDuplicate     = 902,
        DeliveryCredentialsMissing      = 903,
        DeliveryOrderNotFound           = 904,
        DeliveryActionNotAllowed        = 905,
        DeliveryOrderHasUnmappedLines   = 906,
        DeliveryWebhookSignatureInvalid = 907,
        DeliveryProviderRequestFailed   = 908,
        DeliveryMappingNotFound         = 909,
        DeliveryEventNotFound           = 910,
        DeliveryConnectionHasOrders     = 911,

        /// <summary>
        /// The online ordering codes continue from 1032.
        /// </summary>
        OnlineOrderingUnavailable       = 1000,
        OnlineOrderingClosed            = 1001,
        OnlineOrderNotFound             = 1002,
        OnlineOrderActionNotAllowed     = 1003,
        OnlineOrderBelowMinimum         = 1004,
        OnlineOrderOutsideDeliveryArea  = 1005,
        OnlineOrderPaymentNotAllowed    = 1006,
        OnlineOrderItemUnavailable      = 1007,
        OnlineOrderContactInvalid       = 1008,
        OnlineOrderTermsNotAccepted     = 1009,
        OnlineOrderEmpty                = 1010,
        OnlineOrderTimeInvalid          = 1011,
        OnlinePaymentNotConfigured      = 1012,
        OnlinePaymentProviderFailed     = 1013,
        OnlinePaymentSignatureInvalid   = 1014,
        OnlineOrderDeliveryFeeNotConfigured = 1015,
        OnlineRefundNotFound            = 1016,
        OnlineOrderAwaitingAcceptance   = 1017,
        OnlineOrderCancelInQueue        = 1018,
        OnlineOrderReceiptNotPrinted    = 1019,
        OnlineOrderSlotFull             = 1020,
        OnlineOrderAddressNotFound      = 1021,
        OnlineOrderAddressNotPrecise    = 1022,
        OnlineOrderAddressCheckUnavailable = 1023,
        OnlineCouponInvalid             = 1024,
        OnlineCouponNotApplicable       = 1025,
        OnlineLoyaltyUnavailable        = 1026,
        OnlineLoyaltyCodeWrong          = 1027,
        OnlineLoyaltyCodeLocked         = 1028,
        OnlineLoyaltyTokenExpired       = 1029,
        OnlineLoyaltyPhoneChanged       = 1030,
        OnlineOrderPaidInQueue          = 1031,
    }
}
