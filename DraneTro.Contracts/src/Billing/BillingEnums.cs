using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Billing;

/// <summary>Who receives a sales document: a private consumer or a registered business.</summary>
public enum InvoiceBuyerKind
{
    /// <summary>
    /// The Display names are what the UI shows; the numbers start at 1, so 0 matches no buyer kind.
    /// </summary>
    [Display(Name = "Paragon")] Consumer = 1,
    [Display(Name = "Faktura")] Business = 2,
}

/// <summary>What a sales document records: proof of sale, or a correction of an issued document.</summary>
public enum SalesDocumentKind
{
    /// <summary>
    /// A Correction always refers back to an issued document; the error code
    /// InvoiceCorrectionInvalid reports a mismatch.
    /// </summary>
    [Display(Name = "Faktura")] Invoice = 1,
    [Display(Name = "Korekta")] Correction = 2,
}

/// <summary>Where a sales document sits in its lifecycle.</summary>
public enum SalesDocumentStatus
{
    /// <summary>
    /// Issued is the only status defined, so every document carries this value.
    /// </summary>
    [Display(Name = "Wystawiona")] Issued = 1,
}

/// <summary>How KSeF disposed of an e-invoice.</summary>
public enum KsefSubmissionState
{
    [Display(Name = "Oczekuje na wysyłkę")] Queued = 1,
    [Display(Name = "W trakcie wysyłki")] InFlight = 2,
    /// <summary>Handed over but not yet acknowledged - awaiting the KSeF UPO before any retry decision.</summary>
    [Display(Name = "Oczekuje na potwierdzenie")] AwaitingVerification = 3,
    /// <summary>
    /// Unknown is a stored state at 4, not the zero default; a value of 0 matches no state.
    /// </summary>
    [Display(Name = "Nieustalona")] Unknown = 4,
    [Display(Name = "Przyjęta przez KSeF")] Accepted = 5,
    [Display(Name = "Odrzucona przez KSeF")] Rejected = 6,
    /// <summary>
    /// OnHold pairs with KsefHoldReason and is the only state in which
    /// BillingRoutes.Invoices.PostKsefRetry is allowed.
    /// </summary>
    [Display(Name = "Zatrzymana")] OnHold = 7,
}

/// <summary>When an invoice series counter restarts: yearly, monthly, or never (one running counter).</summary>
public enum NumberResetPolicy
{
    /// <summary>
    /// Never is 0, so an unset policy reads as one running counter.
    /// </summary>
    [Display(Name = "Nieprzerwanie")] Never = 0,
    [Display(Name = "Od zmiany roku")] Yearly = 1,
    [Display(Name = "Od zmiany miesiąca")] Monthly = 2,
}

/// <summary>What happened to the goods on issue.</summary>
public enum InventoryEffectState
{
    /// <summary>
    /// Numbering starts at 1, so a default 0 is not NotApplicable.
    /// </summary>
    NotApplicable = 1,
    Pending = 2,
    Applied = 3,
    Failed = 4,
}

/// <summary>Where an invoice e-mail stands.</summary>
public enum InvoiceEmailState
{
    Pending = 1,
    Sent = 2,
    Failed = 3,
}

/// <summary>Where a sales document line came from.</summary>
public enum SalesLineSource
{
    /// <summary>
    /// The numbers are explicit, so new sources must take fresh values rather than reuse one.
    /// </summary>
    OrderItem = 1,
    CatalogItem = 2,
    StockProduct = 3,
    Service = 4,
    FreeText = 5,
}

/// <summary>Why KSeF holds a document aside instead of answering with a plain retry.</summary>
public enum KsefHoldReason
{
    /// <summary>
    /// Each reason explains an OnHold state; a hold is released through the retry route, not by
    /// automatic resending.
    /// </summary>
    [Display(Name = "Brak poświadczeń KSeF")] CredentialMissing = 1,
    [Display(Name = "KSeF odrzucił poświadczenia")] CredentialRejected = 2,
    [Display(Name = "Brak uprawnienia do faktur")] PermissionMissing = 3,
    [Display(Name = "Numer type już użyty w KSeF")] NumberUsedByAnotherDocument = 4,
    [Display(Name = "Wysłka niejednoznaczna")] UnknownUnresolved = 5,
}

/// <summary>Where an e-invoice credential came from.</summary>
public enum KsefCredentialKind
{
    /// <summary>
    /// These are the two credential forms that BillingRoutes.Ksef stores, through PutCredential and
    /// PutCertificate.
    /// </summary>
    [Display(Name = "Token KSeF")] Token = 1,
    [Display(Name = "Certyfikat KSeF")] Certificate = 2,
}

/// <summary>The VAT status of a taxpayer, shown with a lookup result.</summary>
public enum TaxpayerVatStatus
{
    /// <summary>
    /// Unknown is 0, so an unset status reads as Unknown rather than as Active.
    /// </summary>
    [Display(Name = "Nieznany")] Unknown = 0,
    [Display(Name = "Czynny podatnik VAT")] Active = 1,
    [Display(Name = "Zwolniony z VAT")] Exempt = 2,
    [Display(Name = "Niezarejestrowany")] NotRegistered = 3,
}

/// <summary>Where a lookup found the taxpayer's data.</summary>
public enum TaxpayerLookupSource
{
    [Display(Name = "Z wcześniejszej faktury")] PreviousInvoice = 1,
    [Display(Name = "Z rejestru VAT")] VatRegister = 2,
}

/// <summary>Outcome of one NIP lookup.</summary>
public enum TaxpayerLookupStatus
{
    /// <summary>
    /// Unavailable means the source could not be reached, which is not the same as NotFound.
    /// </summary>
    [Display(Name = "Znaleziony")] Found = 1,
    /// <summary>A valid NIP the registry does not know - the address then comes from the document itself.</summary>
    [Display(Name = "Brak w KSeF")] NotFound = 2,
    [Display(Name = "Źródło niedostępne")] Unavailable = 3,
}

/// <summary>Outcome of one VIES check of an EU VAT number.</summary>
public enum ViesStatus
{
    /// <summary>
    /// Unavailable is distinct from Invalid, so a failed check must not be read as a rejected
    /// number.
    /// </summary>
    Valid = 1,
    Invalid = 2,
    Unavailable = 3,
}

/// <summary>Which KSeF tenancy an e-invoice credential and issue attempt belong to.</summary>
public enum InvoiceEnvironment
{
    /// <summary>
    /// Credentials are removed per environment (Ksef.DeleteCredential takes {environment}), and
    /// only Test documents may be deleted.
    /// </summary>
    [Display(Name = "Produkcja KSeF")] Production = 1,
    [Display(Name = "Test KSeF")] Test = 2,
    [Display(Name = "Demo KSeF")] Demo = 3,
}

/// <summary>Where a received purchase invoice stands in review.</summary>
public enum PurchaseInvoiceStatus
{
    /// <summary>Just taken from KSeF, not yet reviewed anywhere.</summary>
    [Display(Name = "Nowa")] New = 1,
    /// <summary>Received into stock and into the books.</summary>
    [Display(Name = "Przyjęta")] Received = 2,
    /// <summary>Reviewed and marked as not for stock.</summary>
    [Display(Name = "Poza magazynem")] NotForStock = 3,
}
