/*
 * Names the ten sections of the order report, from revenue to rush hour.
 */
namespace DraneTro.Api.Services;

public enum OrderReportSection { Revenue, Guests, TopItems, Basket, ByPeriod, Payments, Tax, Discounts, Online, RushHour }
