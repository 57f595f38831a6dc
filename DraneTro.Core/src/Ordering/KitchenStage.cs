namespace DraneTro.Core.Ordering;

/// A waiting order's two stages on the kitchen board.
public enum KitchenStage { Waiting, Cooking }
