/*
 * Pairs one footer text with its alignment and font-size enum values.
 */
namespace DraneTro.Contracts.Printer;

public record ReceiptFooterBlockDto(string Text, FooterBlockAlignment Alignment, FooterBlockFontSize FontSize);
