/*
 * Fills a newly created PivotItem with an empty Grid and gives it the header "item".
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;

namespace Microsoft.Phone.Controls.Design
{
    internal class PivotItemInitializer : DefaultInitializer
    {
        public override void InitializeDefaults(ModelItem item)
        {
            // The Grid is built through ModelFactory, so it becomes a model item in the editing
            // model that the Content property holds.
            ModelItem grid = ModelFactory.CreateItem(item.Context, typeof(Grid));
            item.Properties["Content"].SetValue(grid);

            item.Properties["Header"].SetValue("item");
        }
    }
}
