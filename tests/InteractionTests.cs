/*
 * Checks the add command of the context menu and the design-mode value of Panorama.DefaultItem.
 * The command should add a third page "item3", select its Grid and bring that page into view:
 * Panorama's DefaultItem becomes the page and Pivot's SelectedIndex becomes 2. If the selection is
 * anything but the control, the command should change nothing. An unset DefaultItem should show
 * the first page, a set one should show as set, and a Panorama with no pages should show null.
 */
using System.Linq;
using System.Windows.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Xunit;

namespace Microsoft.Phone.Controls.Design.Tests
{
    public class InteractionTests
    {
        /// <summary>
        /// PropertyIdentifier is a record, so this matches a provider's identifier by type and name
        /// and not by reference.
        /// </summary>
        private static readonly PropertyIdentifier DefaultItem = new PropertyIdentifier(typeof(Panorama), "DefaultItem");

        /// <summary>
        /// Selects the control and takes the one action of its context menu.
        /// </summary>
        private static MenuAction AddItemAction(EditingContext context, ModelItem control)
        {
            SelectionOperations.Select(context, control);
            // Single also asserts that the control's type has exactly one context-menu action.
            return DesignerHost.GetMenuActions(context).Single();
        }

        /// <summary>
        /// Runs the action on the control; the new third page holds a Grid, which is selected.
        /// </summary>
        private static object RunAddItem(EditingContext context, ModelItem control, string displayName)
        {
            MenuAction action = AddItemAction(context, control);
            Assert.Equal(displayName, action.DisplayName);
            action.Run(context);

            ModelItemCollection pages = control.Properties["Items"].Collection;
            // Three pages: the two made by the drop plus the one the command added.
            Assert.Equal(3, pages.Count);
            object page = pages[2].View.PlatformObject;
            DropTests.AssertPage(page, "item3");
            // The command replaced the selection with the new page's content, not with the page.
            Assert.Same(((ContentControl)page).Content, context.Selection.PrimarySelection.View.PlatformObject);
            return page;
        }

        [Fact]
        public void AddItemCommandAddsAPageSelectsItsGridAndShowsThatPage()
        {
            EditingContext context = MetadataTests.NewContext();
            ModelItem panorama = DesignerHost.Drop(context, typeof(Panorama));
            object page = RunAddItem(context, panorama, "Add PanoramaItem");
            Assert.Same(page, ((Panorama)panorama.View.PlatformObject).DefaultItem);

            ModelItem pivot = DesignerHost.Drop(context, typeof(Pivot));
            RunAddItem(context, pivot, "Add PivotItem");
            // Index 2 is the position of the added third page.
            Assert.Equal(2, ((Pivot)pivot.View.PlatformObject).SelectedIndex);
        }

        [Fact]
        public void AddItemCommandChangesNothingUnlessTheSelectionIsExactlyTheControl()
        {
            EditingContext context = MetadataTests.NewContext();
            foreach (ModelItem control in new[] { DesignerHost.Drop(context, typeof(Panorama)), DesignerHost.Drop(context, typeof(Pivot)) })
            {
                // The action is taken while the control is selected; the selection then moves to a
                // page, so running it tests what the action does with the selection it finds when
                // it runs.
                MenuAction action = AddItemAction(context, control);
                ModelItem page = control.Properties["Items"].Collection[0];
                SelectionOperations.Select(context, page);

                action.Run(context);

                // Still the two pages from the drop, and the page stays selected.
                Assert.Equal(2, control.Properties["Items"].Collection.Count);
                Assert.Same(page, context.Selection.PrimarySelection);
            }
        }

        [Fact]
        public void DefaultItemShowsTheFirstPageOnlyWhileUnset()
        {
            EditingContext context = MetadataTests.NewContext();
            ModelItem panorama = DesignerHost.Drop(context, typeof(Panorama));
            Panorama control = (Panorama)panorama.View.PlatformObject;
            // While DefaultItem is unset, the design surface shows the first page.
            Assert.Same(control.Items[0], DesignerHost.GetDesignModeValue(panorama, DefaultItem));

            control.DefaultItem = control.Items[1];
            // Once set, the set page is shown as it is.
            Assert.Same(control.Items[1], DesignerHost.GetDesignModeValue(panorama, DefaultItem));

            // CreateItem runs no DefaultInitializer, so this Panorama has no pages and nothing to
            // show.
            ModelItem empty = ModelFactory.CreateItem(context, typeof(Panorama));
            Assert.Null(DesignerHost.GetDesignModeValue(empty, DefaultItem));
        }
    }
}
