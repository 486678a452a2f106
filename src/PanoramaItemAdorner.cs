/*
 * When activated for an item, this design-time adorner provider sets that item's view as the
 * parent Panorama's default item, then runs the base activation.
 */
using System;
using System.Windows;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Policies;

namespace Microsoft.Phone.Controls.Design
{
    [UsesItemPolicy(typeof(PanoramaItemSelectedPolicy))]
    internal class PanoramaItemAdorner : AdornerProvider
    {
        protected override void Activate(ModelItem item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }

            // A parent whose view is not a Panorama gives null here, so the default item is left
            // as it was.
            Panorama panorama = item.Parent.View.PlatformObject as Panorama;

            if (null != panorama)
            {
                panorama.SetValue(Panorama.DefaultItemProperty, item.View.PlatformObject);
            }

            base.Activate(item);
        }
    }
}
