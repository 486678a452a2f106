/*
 * Checks what a toolbox drop and the Items collection editor produce with the metadata from
 * MetadataTests.NewContext. A dropped Panorama or Pivot should get a title, a size and two headed
 * pages that each hold a Grid. A dropped page, or one added by the collection editor, should be a
 * headed item "item" with a Grid.
 */
using System;
using System.Windows.Controls;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Model;
using Xunit;

namespace Microsoft.Phone.Controls.Design.Tests
{
    public class DropTests
    {
        /// <summary>
        /// Accepts any HeaderedContentControl, so PanoramaItem and PivotItem pages share it;
        /// InteractionTests reuses it.
        /// </summary>
        internal static void AssertPage(object page, string header)
        {
            HeaderedContentControl headered = Assert.IsAssignableFrom<HeaderedContentControl>(page);
            Assert.Equal(header, headered.Header);
            Assert.IsType<Grid>(headered.Content);
        }

        /// <summary>
        /// The width is 300 for both controls, while the height is 600 for Panorama and 300 for
        /// Pivot.
        /// </summary>
        private static void AssertDropped(ItemsControl control, double height)
        {
            Assert.Equal(300, control.Width);
            Assert.Equal(height, control.Height);
            Assert.Equal(2, control.Items.Count);
            AssertPage(control.Items[0], "item 1");
            AssertPage(control.Items[1], "item 2");
        }

        [Fact]
        public void DroppedPanoramaAndPivotGetTitleSizeAndTwoPages()
        {
            EditingContext context = MetadataTests.NewContext();
            Panorama panorama = (Panorama)DesignerHost.Drop(context, typeof(Panorama)).View.PlatformObject;
            Assert.Equal("panorama", panorama.Title);
            AssertDropped(panorama, 600);

            Pivot pivot = (Pivot)DesignerHost.Drop(context, typeof(Pivot)).View.PlatformObject;
            Assert.Equal("pivot", pivot.Title);
            AssertDropped(pivot, 300);
        }

        [Theory]
        [InlineData(typeof(PanoramaItem))]
        [InlineData(typeof(PivotItem))]
        public void DroppedPageIsHeadedItemWithAGrid(Type pageType)
        {
            AssertPage(DesignerHost.Drop(MetadataTests.NewContext(), pageType).View.PlatformObject, "item");
        }

        [Theory]
        [InlineData(typeof(Panorama))]
        [InlineData(typeof(Pivot))]
        public void CollectionEditorAddsTheFactorysPage(Type controlType)
        {
            ModelItem control = DesignerHost.Drop(MetadataTests.NewContext(), controlType);
            ModelItem page = DesignerHost.AddNewItem(control, "Items");

            // Adding through the collection makes the control the page's Parent.
            Assert.Same(control, page.Parent);
            // Index 2 because the drop already put two pages before it.
            Assert.Equal(2, control.Properties["Items"].Collection.IndexOf(page));
            AssertPage(page.View.PlatformObject, "item");
        }
    }
}
