/*
 * Adds an "Add PanoramaItem" command to the context menu of a selected Panorama. Choosing it
 * appends a new PanoramaItem that holds an empty Grid to the Panorama's Items, then selects that
 * Grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Design.Properties;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;

namespace Microsoft.Phone.Controls.Design
{
    internal class PanoramaContextMenuProvider : PrimarySelectionContextMenuProvider
    {
        public PanoramaContextMenuProvider()
            : base()
        {
            // The label is built from the type name, giving "Add PanoramaItem".
            MenuAction addItemAction = new MenuAction("Add " + typeof(PanoramaItem).Name);
            addItemAction.Execute += new EventHandler<MenuActionEventArgs>(addItemAction_Execute);
            base.Items.Add(addItemAction);
        }

        private void addItemAction_Execute(object sender, MenuActionEventArgs e) 
        {
            // The command acts only when exactly one element is selected and its type is exactly
            // Panorama; a subclass of Panorama fails this equality test.
            if (1 == e.Selection.SelectionCount && (typeof(Panorama) == e.Selection.PrimarySelection.ItemType))
            {
                ModelItem panorama = e.Selection.PrimarySelection;
                if (null != panorama)
                {
                    ModelItem newItem = ModelFactory.CreateItem(e.Context, typeof(PanoramaItem), null);
                    // The header number uses the item count before the add, so a Panorama that
                    // already has 2 items gets a new item headed "item3".
                    newItem.Properties["Header"].SetValue("item" + (panorama.Properties["Items"].Collection.Count + 1));

                    ModelItem newGrid = ModelFactory.CreateItem(e.Context, typeof(Grid), null);
                    newItem.Properties["Content"].SetValue(newGrid);

                    panorama.Properties["Items"].Collection.Add(newItem);

                    // Selection moves to the new Grid, not to the PanoramaItem that wraps it.
                    SelectionOperations.Select(e.Context, newGrid);
                }
            }
        }
    }
}
