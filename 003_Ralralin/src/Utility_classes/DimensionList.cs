/*
 * Reasons name list change notifications from newItem 1 to UndoRedoChange 17, so 0 has no name.
 * ListType starts at Unknown -1, making Plan 0 and DynMeasure 5.
 */
namespace Ralralin.Utility_classes
{
    public enum Reasons
    {
        newItem = 1, itemChanged, itemWillBeRemoved, allItemsRemoved, itemStopsChanged, itemsReordered, twoItemsExchanged,
        itemValueChanged, itemRenamed, itemParamChanged, itemInserted, itemRemoved, itemsAdded, videoImageChanged, allItemsWillBeRemoved, ItemsRemoved,
        UndoRedoChange
    }

    public enum ListType { Unknown = -1, Plan, Variable, Graph, Marker, Segment, DynMeasure }
}
