/*
 * Wraps the order and return endpoints of the HTTP API in thin async methods, one per route, that
 * build a relative URL and pass it and any body to the injected IApiClient. Route values go into
 * template strings through ordinal Replace: enums by member name, Guids in their default
 * hyphenated form. Query timestamps are written in the round-trip "O" format and escaped, while
 * return filters are date-only. Every POST passes throwOnFailure: false, and PUT, DELETE and GET
 * calls leave that to the client's default. The client is the only state, so calls need no order.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;

namespace DraneTro.Api.Services
{
    public class OrderService
    {
        /// <summary>
        /// Each method returns the client's task directly, without awaiting it, so nothing here
        /// inspects or retries a result.
        /// </summary>
        private readonly IApiClient _api;

        public OrderService(IApiClient api)
        {
            _api = api;
        }

        // The hub-maintained open-order list. `since` is the GetServerTimeUtc()
        // watermark (a sent order may have been edited after the cached dates);
        // pass null for the base fetch.
        public Task<ApiResult<List<OrderDto>>> GetActiveAsync(DateTime? since = null)
        {
            // Null selects the base route with no query string. Otherwise the value is first
            // converted to UTC, so a local time and its UTC equivalent give the same text. "O"
            // then adds a trailing "Z" and fractional seconds, and EscapeDataString encodes the
            // colons. ToUniversalTime treats an Unspecified kind as local time.
            var url = since is null
                ? "/api/orders/active"
                : "/api/orders/active?since=" +
                  Uri.EscapeDataString(since.Value.ToUniversalTime().ToString("O"));
            return _api.GetAsync<List<OrderDto>>(url);
        }

        public Task<ApiResult<List<OrderDto>>> GetTodaysAsync()
        {
            return _api.GetAsync<List<OrderDto>>("/api/orders/today");
        }

        public Task<ApiResult<OrderBadgeCountsDto>> GetBadgeCountsAsync(DateTime since)
        {
            // Uses the same UTC round-trip encoding as GetActiveAsync, but since is required here,
            // so the query string is always present.
            return _api.GetAsync<OrderBadgeCountsDto>("/api/orders/badge-counts" +
                "?since=" + Uri.EscapeDataString(since.ToUniversalTime().ToString("O")));
        }

        public Task<ApiResult<List<OrderDto>>> GetByStatusAsync(OrderStatus status)
        {
            // Enum ToString gives the member name, or the number for an undefined value, and that
            // text becomes a path segment.
            return _api.GetAsync<List<OrderDto>>("/api/orders/status/{status}".Replace("{status}", status.ToString()));
        }

        public Task<ApiResult<List<OrderDto>>> GetByTableAsync(Guid tableId)
        {
            return _api.GetAsync<List<OrderDto>>("/api/orders/table/{tableId}".Replace("{tableId}", tableId.ToString()));
        }

        public Task<ApiResult<OrderDto>> GetByIdAsync(Guid id)
        {
            return _api.GetAsync<OrderDto>("/api/orders/{id}".Replace("{id}", id.ToString()));
        }

        public Task<ApiResult<OrderDto>> GetByNumberAsync(int orderNumber)
        {
            return _api.GetAsync<OrderDto>("/api/orders/number/{orderNumber}".Replace("{orderNumber}", orderNumber.ToString()));
        }

        public Task<ApiResult<OrderDto>> CreateAsync(CreateOrderRequest request)
        {
            return _api.PostAsync<OrderDto>("/api/orders", request, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> SetOpenOrderDetailsAsync(Guid id, SetOpenOrderDetailsRequest request)
        {
            return _api.PutAsync<OrderDto>("/api/orders/{id}/open-details".Replace("{id}", id.ToString()), request);
        }

        // Server decides from the order's status (Sent / PaymentPending /
        // FiscalReceiptFailed → edit that order in place; otherwise the
        // buffered draft) and returns the resulting active order.
        public Task<ApiResult<OrderDto>> ReviseDraftAsync(Guid id, CreateOrderRequest check)
        {
            // Sends the same CreateOrderRequest type that CreateAsync uses, here as the revised
            // check for an existing order's draft route.
            return _api.PutAsync<OrderDto>("/api/orders/{id}/draft".Replace("{id}", id.ToString()), check);
        }

        // Tender — courier only (the waiter chose it when sending the order);
        // ignored for other service types. Feeds the estimated end of delivery.
        public Task<ApiResult<OrderDto>> SubmitAsync(Guid id,
            LocallyPrintedDocuments locallyPrinted = LocallyPrintedDocuments.None,
            OnlinePaymentChoice? paymentChoice = null)
        {
            // Both optional arguments are wrapped in one SubmitOrderRequest body. The server
            // always receives both fields, as None and null when the caller omits them.
            return _api.PostAsync<OrderDto>(
                "/api/orders/{id}/submit".Replace("{id}", id.ToString()),
                new SubmitOrderRequest(locallyPrinted, paymentChoice), throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> DecideAgeCheckAsync(Guid id, AgeCheckDecision decision)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/age-check".Replace("{id}", id.ToString()),
                new DecideAgeCheckRequest(decision), throwOnFailure: false);
        }

        // C3: moves a paid order into kitchen Preparation.
        public Task<ApiResult<OrderDto>> StartPreparationAsync(Guid id)
        {
            // Posts a null body, so the route alone names the action. Mark-fiscal-printed,
            // complete, cancel, restore and both refund routes do the same.
            return _api.PostAsync<OrderDto>("/api/orders/{id}/start-preparation".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        // Fires the next service course's items from Unready to Prepare.
        // Waiter terminals pass printsOnTerminal so the ticket prints at
        // their receipt printer; kitchen terminals print via the order-event
        // subscription instead.
        public Task<ApiResult<OrderDto>> StartNextCourseAsync(Guid id, int currentCourse, bool printsOnTerminal = false)
        {
            // The route carries only the order id. currentCourse and printsOnTerminal travel in
            // the body, and printsOnTerminal defaults to false for callers that leave it out.
            return _api.PostAsync<OrderDto>("/api/orders/{id}/courses/next".Replace("{id}", id.ToString()),
                new StartNextCourseRequest(currentCourse, printsOnTerminal), throwOnFailure: false);
        }

        // Default reminder for a course with no stations travelling: asks the
        // server to print the open tickets of every station holding unready
        // items in the course up to and including the given one, and returns
        // the order with those lines flipped to Prepare. No-op when the course
        // is already paged on a station's display.
        public Task<ApiResult<OrderDto>> QueueCourseTicketAsync(Guid id, int course, IReadOnlyList<string>? stations = null)
        {
            // A null stations list goes into the body as null and is not replaced with an empty
            // list.
            return _api.PostAsync<OrderDto>("/api/orders/{id}/courses/ticket".Replace("{id}", id.ToString()),
                new QueueCourseTicketRequest(course, stations), throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> SetItemStatusAsync(Guid orderId, Guid itemId, OrderItemStatus status, string? rejectionNote = null)
        {
            // The two placeholders are replaced in turn. "{itemId}" does not contain "{id}", and
            // hyphenated Guid text has no braces, so the first Replace leaves the second
            // placeholder intact.
            return _api.PutAsync<OrderDto>(
                "/api/orders/{id}/items/{itemId}/status".Replace("{id}", orderId.ToString()).Replace("{itemId}", itemId.ToString()),
                new SetOrderItemStatusRequest(status, rejectionNote));
        }

        // Kitchen marks one completed pizza component's lines ready.
        public Task<ApiResult<OrderDto>> SetComponentStatusAsync(Guid orderId, Guid itemId, int componentIndex, OrderItemStatus status)
        {
            // Uses the same two-placeholder substitution as SetItemStatusAsync. componentIndex and
            // status go in the body.
            return _api.PutAsync<OrderDto>(
                "/api/orders/{id}/items/{itemId}/component-status".Replace("{id}", orderId.ToString()).Replace("{itemId}", itemId.ToString()),
                new SetOrderItemComponentStatusRequest(componentIndex, status));
        }

        // C5/C6: confirms fiscal Z has been printed (payment or end-of-day).
        public Task<ApiResult<OrderDto>> MarkFiscalPrintedAsync(Guid id)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/mark-fiscal-printed".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> CompleteAsync(Guid id)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/complete".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> AddItemAsync(Guid orderId, AddOrderItemRequest request)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/items".Replace("{id}", orderId.ToString()), request, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> SetGuestCountAsync(Guid orderId, int? guestCount)
        {
            // A null guestCount is sent as null in the body, which is distinct from zero.
            return _api.PutAsync<OrderDto>("/api/orders/{id}/guests".Replace("{id}", orderId.ToString()),
                new SetOrderGuestCountRequest(guestCount));
        }

        public Task<ApiResult<OrderDto>> SetTableAsync(Guid orderId, SetOrderTableRequest request)
        {
            return _api.PutAsync<OrderDto>("/api/orders/{id}/table".Replace("{id}", orderId.ToString()), request);
        }

        public Task<ApiResult<OrderDto>> SetClientAsync(Guid orderId, Guid? clientId, Guid? deliveryAddressId = null, string? deliveryAddress = null)
        {
            // Only clientId must be given. The delivery address id and the free-text address
            // default to null, and all three are sent together in one body.
            return _api.PutAsync<OrderDto>("/api/orders/{id}/client".Replace("{id}", orderId.ToString()),
                new SetOrderClientRequest(clientId, deliveryAddressId, deliveryAddress));
        }

        public Task<ApiResult<OrderDto>> RemoveItemAsync(Guid orderId, Guid itemId)
        {
            // Removing an item returns the updated order, while DeleteAsync below reads a bool.
            return _api.DeleteAsync<OrderDto>(
                "/api/orders/{id}/items/{itemId}".Replace("{id}", orderId.ToString()).Replace("{itemId}", itemId.ToString()));
        }

        public Task<ApiResult<OrderDto>> CancelAsync(Guid id)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/cancel".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        public Task<ApiResult<bool>> DeleteAsync(Guid id)
        {
            return _api.DeleteAsync<bool>("/api/orders/{id}".Replace("{id}", id.ToString()));
        }

        // OnlineOrdering Place-2 rejection-accept: a waiter re-opens an
        // OnlineRejectedOrder (within a time window) so a manager can edit
        // it back into a candidate OnlineOrder.
        public Task<ApiResult<OrderDto>> RestoreAsync(Guid id)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/restore".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        public Task<ApiResult<PagedResult<OrderDto>>> GetHistoryAsync(OrderHistoryQuery query)
        {
            // page and pageSize are always sent, and every other filter is added only when it has
            // a value.
            var parts = new List<string>
            {
                $"page={query.Page}",
                $"pageSize={query.PageSize}",
            };
            // From and To are formatted with "O" as given, without the UTC conversion
            // GetActiveAsync applies. The text therefore carries whatever offset the value's kind
            // implies, or none for Unspecified, and is then escaped.
            if (query.From.HasValue) parts.Add("from=" + Uri.EscapeDataString(query.From.Value.ToString("O")));
            if (query.To.HasValue) parts.Add("to=" + Uri.EscapeDataString(query.To.Value.ToString("O")));
            // The Guid is interpolated in its hyphenated form, which needs no escaping.
            if (query.CashierId.HasValue) parts.Add($"cashierId={query.CashierId.Value}");
            // Null collections act as empty. Each value becomes its own repeated key, so two
            // methods give "paymentMethods=A&paymentMethods=B", and enum names need no escaping.
            foreach (var pm in query.PaymentMethods ?? Array.Empty<PaymentMethod>())
                parts.Add($"paymentMethods={pm}");
            foreach (var t in query.Types ?? Array.Empty<OrderType>())
                parts.Add($"types={t}");

            // The "?" is appended without a check because parts always holds the two paging
            // entries.
            return _api.GetAsync<PagedResult<OrderDto>>(
                "/api/orders/history" + "?" + string.Join("&", parts));
        }

        public Task<ApiResult<OrderDto>> ApplyDiscountAsync(Guid id, ApplyDiscountRequest request)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/discount".Replace("{id}", id.ToString()), request, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> ProcessPaymentAsync(Guid id, ProcessPaymentRequest request)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/pay".Replace("{id}", id.ToString()), request, throwOnFailure: false);
        }

        public Task<ApiResult<ReceiptDto>> CreateReceiptAsync(Guid orderId, CreateReceiptRequest request)
        {
            // The receipt routes sit under the order, but their responses are read into
            // ReceiptDto, not OrderDto.
            return _api.PostAsync<ReceiptDto>("/api/orders/{id}/receipts".Replace("{id}", orderId.ToString()), request, throwOnFailure: false);
        }

        public Task<ApiResult<ReceiptDto>> ProcessReceiptPaymentAsync(Guid orderId, Guid receiptId, ProcessReceiptPaymentRequest request)
        {
            return _api.PostAsync<ReceiptDto>("/api/orders/{id}/receipts/{receiptId}/pay".Replace("{id}", orderId.ToString()).Replace("{receiptId}", receiptId.ToString()), request, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> CreateRefundOrderAsync(Guid id)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/create-refund".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        public Task<ApiResult<OrderDto>> CloseRefundOrderAsync(Guid id)
        {
            return _api.PostAsync<OrderDto>("/api/orders/{id}/close-refund".Replace("{id}", id.ToString()), null, throwOnFailure: false);
        }

        public Task<ApiResult<List<ReturnRegisterEntryDto>>> CreateReturnAsync(CreateReturnRequest request)
        {
            // Returns use their own /api/returns route rather than one under an order, and a
            // single request yields a list of register entries.
            return _api.PostAsync<List<ReturnRegisterEntryDto>>("/api/returns", request, throwOnFailure: false);
        }

        public Task<ApiResult<List<ReturnRegisterEntryDto>>> GetReturnsAsync(DateTime? from = null, DateTime? to = null)
        {
            var query = new List<string>();
            // Only the date part is sent, as yyyy-MM-dd with invariant formatting, so the current
            // culture cannot change the digits or separators. Any time of day is dropped, and
            // there is no UTC conversion.
            if (from.HasValue) query.Add(FormattableString.Invariant($"from={from.Value:yyyy-MM-dd}"));
            if (to.HasValue) query.Add(FormattableString.Invariant($"to={to.Value:yyyy-MM-dd}"));
            // With neither bound the URL gets no "?" at all, and with both bounds from comes
            // before to.
            var url = query.Count > 0 ? "?" + string.Join("&", query) : string.Empty;
            return _api.GetAsync<List<ReturnRegisterEntryDto>>("/api/returns" + url);
        }

        public Task<ApiResult<List<ReturnRegisterEntryDto>>> GetReturnsForOrderAsync(Guid orderId)
        {
            return _api.GetAsync<List<ReturnRegisterEntryDto>>($"/api/returns?orderId={orderId}");
        }
    }
}
