/*
 * Adds an "Add PivotItem" command to the context menu of a selected Pivot. It appends a PivotItem
 * that wraps a fresh Grid to the Pivot's Items and leaves that Grid selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Design.Properties;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;

namespace Microsoft.Phone.Controls.Design
{
    internal class PivotContextMenuProvider : PrimarySelectionContextMenuProvider
    {
        public PivotContextMenuProvider()
            : base()
        {
            MenuAction addItemAction = new MenuAction("Add " + typeof(PivotItem).Name);
            addItemAction.Execute += new EventHandler<MenuActionEventArgs>(addItemAction_Execute);
            base.Items.Add(addItemAction);
        }

        private void addItemAction_Execute(object sender, MenuActionEventArgs e) 
        {
            // The command does nothing unless the selection holds exactly one element whose type
            // equals Pivot exactly; derived Pivot types do not match.
            if (1 == e.Selection.SelectionCount && (typeof(Pivot) == e.Selection.PrimarySelection.ItemType))
            {
                ModelItem pivot = e.Selection.PrimarySelection;
                if (null != pivot)
                {
                    ModelItem newItem = ModelFactory.CreateItem(e.Context, typeof(PivotItem), null);
                    // The header number comes from the count taken before the add, so a Pivot with
                    // 3 items gets a new item headed "item4".
                    newItem.Properties["Header"].SetValue("item" + (pivot.Properties["Items"].Collection.Count + 1));

                    ModelItem newGrid = ModelFactory.CreateItem(e.Context, typeof(Grid), null);
                    newItem.Properties["Content"].SetValue(newGrid);

                    pivot.Properties["Items"].Collection.Add(newItem);

                    // The Grid, rather than the new PivotItem, becomes the selection.
                    SelectionOperations.Select(e.Context, newGrid);
                }
            }
        }
    }
}
