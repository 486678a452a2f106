/*
 * Selection policy that yields each PivotItem enclosing the primary selection; PivotItemAdorner
 * uses it to decide which items it activates for.
 */
using System;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Policies;
using System.Collections.Generic;

namespace Microsoft.Phone.Controls.Design
{
    internal class PivotItemSelectedPolicy : SelectionPolicy
    {
        protected override IEnumerable<ModelItem>  GetPolicyItems(Selection selection)
        {
            if (null == selection)
            {
                throw new ArgumentNullException("selection");
            }
            // If there is no primary selection, this empty list is returned.
            List<ModelItem> items = new List<ModelItem>();
            ModelItem primaryItem = selection.PrimarySelection;
            if (null != primaryItem)
            {
                ModelItem ancestor = primaryItem;
                // The loop climbs Parent links from the selected item itself to the root, so a
                // selected PivotItem is included; nested PivotItems all appear, innermost first.
                while (null != ancestor)
                {
                    if (typeof(PivotItem).IsAssignableFrom(ancestor.ItemType))
                    {
                        items.Add(ancestor);
                    }
                    ancestor = ancestor.Parent;
                }
            }
            return items;
        }
    }
}
