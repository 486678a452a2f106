/*
 * Selection policy that yields each PanoramaItem enclosing the primary selection, so features
 * bound to the policy apply to the item being edited.
 */
using System;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Policies;
using System.Collections.Generic;

namespace Microsoft.Phone.Controls.Design
{
    internal class PanoramaItemSelectedPolicy : SelectionPolicy
    {
        protected override IEnumerable<ModelItem>  GetPolicyItems(Selection selection)
        {
            if (null == selection)
            {
                throw new ArgumentNullException("selection");
            }
            // With no primary selection the list stays empty and is returned as is.
            List<ModelItem> items = new List<ModelItem>();
            ModelItem primaryItem = selection.PrimarySelection;
            if (null != primaryItem)
            {
                ModelItem ancestor = primaryItem;
                // The walk starts at the selected item itself and follows Parent up to the root,
                // so a selected PanoramaItem counts too; nested PanoramaItems all appear, nearest
                // first.
                while (null != ancestor)
                {
                    if (typeof(PanoramaItem).IsAssignableFrom(ancestor.ItemType))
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
