/*
 * Empty common base for intent types such as LoginIntent, which view models receive through
 * SetIntent.
 */
namespace DraneTro.Mobile.ViewModels.Base;

public class BaseIntent : IBaseIntent;
