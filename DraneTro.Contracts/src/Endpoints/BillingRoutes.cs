namespace DraneTro.Contracts.Endpoints
{
    /// <summary>
    /// Invoicing, fiscal-data lookups and the KSeF credential surface.
    /// </summary>
    public static class BillingRoutes
    {
        /// <summary>
        /// Base is a const, so every route below is joined into a constant string at compile time.
        /// </summary>
        public const string Base = "/api/billing";

        public static class Invoices
        {
            /// <summary>Issue one invoice from several orders at once.</summary>
            public const string PostFromOrders = Base + "/invoices/from-orders";

            /// <summary>A sales document with no order behind it.</summary>
            public const string PostStandalone = Base + "/invoices/standalone";

            /// <summary>{ items: [ ...list entries ], nextCursor }</summary>
            public const string GetAll = Base + "/invoices";

            /// <summary>The rendered PDF, streamed with an application/pdf content type.</summary>
            public const string GetPdf = Base + "/invoices/{id}/pdf";

            /// <summary>Documents waiting on a human - unsent or held back by KSeF.</summary>
            public const string GetAttentionCount = Base + "/invoices/attention-count";

            /// <summary>
            /// This path sits at the billing root, not under /invoices.
            /// </summary>
            public const string GetInvoiceableOrders = Base + "/invoiceable-orders";

            /// <summary>
            /// DeleteTestDocument uses this same path; only the HTTP verb separates read from
            /// delete.
            /// </summary>
            public const string GetById = Base + "/invoices/{id}";

            /// <summary>Issue a correction of an issued document - a sibling path rather than a
            /// query-string variant.</summary>
            public const string PostCorrection = Base + "/invoices/{id}/corrections";

            /// <summary>The issued XML exactly as sealed, streamed with an XML content type.</summary>
            public const string GetXml = Base + "/invoices/{id}/xml";

            /// <summary>The KSeF confirmation (UPO) of the document.</summary>
            public const string GetUpo = Base + "/invoices/{id}/upo";

            /// <summary>Admit one document to another KSeF attempt. Available exactly while it is on hold.</summary>
            public const string PostKsefRetry = Base + "/invoices/{id}/ksef/retry";

            /// <summary>Delete a TEST document outright. Production and demo documents cannot be
            /// deleted, so this answers a refusal for those.</summary>
            public const string DeleteTestDocument = Base + "/invoices/{id}";

            /// <summary>Send the rendered PDF to a recipient. The explicit address wins; otherwise the
            /// buyer's stored address is used, and when neither exists the request is refused.</summary>
            public const string PostEmail = Base + "/invoices/{id}/email";

            /// <summary>A receipt-printer printout of the issued invoice: the KSeF reference number,
            /// the KSeF QR code and the customer's NIP in one block.</summary>
            public const string GetPrintout = Base + "/invoices/{id}/printout";
        }

        public static class Ksef
        {
            /// <summary>
            /// This is the same path as PutCredential, told apart by verb; the credentials are kept
            /// per InvoiceEnvironment.
            /// </summary>
            public const string GetCredentials = Base + "/ksef/credentials";

            /// <summary>Store a token.</summary>
            public const string PutCredential = Base + "/ksef/credentials";

            /// <summary>Store a certificate plus its private key. The material is never returned again.</summary>
            public const string PutCertificate = Base + "/ksef/credentials/certificate";

            /// <summary>Validate a certificate before storing it.</summary>
            public const string PostTestCertificate = Base + "/ksef/credentials/test-certificate";

            /// <summary>
            /// {environment} carries an InvoiceEnvironment value, so deleting one credential leaves
            /// the others in place.
            /// </summary>
            public const string DeleteCredential = Base + "/ksef/credentials/{environment}";

            /// <summary>A testing connection: open and close a KSeF session with the stored credential.</summary>
            public const string PostTest = Base + "/ksef/credentials/{environment}/test";
        }

        /// <summary>
        /// Taxpayer registry lookups.
        /// </summary>
        public static class Taxpayers
        {
            /// <summary>
            /// A NIP checked against the registry, with the registered address back.
            /// </summary>
            public const string GetLookup = Base + "/taxpayers/lookup";
        }

        /// <summary>
        /// Purchase invoices received from suppliers through KSeF - a register of what suppliers sent,
        /// not of what this till sold. Inventory receipt stays its own transaction.
        /// </summary>
        public static class Purchases
        {
            /// <summary>A page of the register: { items: [ ...list entries ], nextCursor }.</summary>
            public const string GetAll = Base + "/purchases";

            /// <summary>
            /// The literal "sync" in PostSync sits where {id} goes here, so the two rely on
            /// differing verbs.
            /// </summary>
            public const string GetById = Base + "/purchases/{id}";

            /// <summary>The e-invoice XML as stored at sync time. 404 when none was stored.</summary>
            public const string GetXml = Base + "/purchases/{id}/xml";

            /// <summary>
            /// The received document rendered from its XML as a VAT invoice.
            /// </summary>
            public const string GetPdf = Base + "/purchases/{id}/pdf";

            /// <summary>Set a purchase invoice's status: New, Received or NotForStock.
            /// Accepting does not post a stock receipt - inventory stays a separate transaction.</summary>
            public const string PutStatus = Base + "/purchases/{id}/status";

            /// <summary>
            /// Pull documents from KSeF right now.
            /// </summary>
            public const string PostSync = Base + "/purchases/sync";
        }

        /// <summary>
        /// GetAll and Put share one path and differ by verb; a Put saves one location at a time.
        /// </summary>
        public static class Series
        {
            /// <summary>The organization's series settings - one card per location.</summary>
            public const string GetAll = Base + "/series";

            /// <summary>Save one location's series.</summary>
            public const string Put = Base + "/series";
        }

        /// <summary>
        /// This is the EU-wide check, separate from the NIP registry lookup in Taxpayers.
        /// </summary>
        public static class Vies
        {
            /// <summary>
            /// Check a VAT number against the EU VAT Information Exchange System.
            /// </summary>
            public const string GetCheck = Base + "/vies/check";
        }
    }
}
