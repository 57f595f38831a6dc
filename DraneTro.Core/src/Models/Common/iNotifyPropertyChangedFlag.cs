/*
 * Lets a model switch property-change notifications on and off.
 */
namespace DraneTro.Core.Models.Common;

public interface INotifyPropertyChangedFlag
{
    bool IsNotifyPropertyChangesEnabled { get; }
    void EnableNotifyPropertyChanges();
    void DisableNotifyPropertyChanges();
}
