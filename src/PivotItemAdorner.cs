/*
 * When activated for a PivotItem chosen by PivotItemSelectedPolicy, switches the Pivot on the
 * design surface to that item's page by setting SelectedIndex on the live control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Policies;

namespace Microsoft.Phone.Controls.Design
{
    [UsesItemPolicy(typeof(PivotItemSelectedPolicy))]
    internal class PivotItemAdorner : AdornerProvider
    {
        protected override void Activate(ModelItem item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }

            Pivot pivot = item.Parent.View.PlatformObject as Pivot;
            if (null != pivot)
            {
                // IndexOf returns -1 when the item is not in its parent's Items, and in that case
                // the index is left unchanged.
                int index = item.Parent.Properties["Items"].Collection.IndexOf(item);
                if (index != -1)
                {
                    // SetValue targets the runtime Pivot, not its ModelItem, so the SelectedIndex
                    // in the markup is not changed.
                    pivot.SetValue(Pivot.SelectedIndexProperty, index);
                }
            }

            base.Activate(item);
        }
    }
}
