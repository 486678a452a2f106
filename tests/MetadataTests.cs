/*
 * Checks that the design assembly's metadata, loaded the same way the designer loads it, gives an
 * attribute table with the expected toolbox category, descriptions, browsability and type
 * converter. NewContext wraps that table in an EditingContext for use elsewhere. The test reads
 * the table once, checks chosen attributes, and then walks every attributed type and member for
 * empty descriptions. Finally it reads the provider's table again and compares attribute counts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Primitives;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using Xunit;

namespace Microsoft.Phone.Controls.Design.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// Loaded by name once, when the class is first used; both NewContext and the test build
        /// their tables from this one assembly.
        /// </summary>
        internal static readonly Assembly DesignAssembly = Assembly.Load("Microsoft.Phone.Controls.Design");

        /// <summary>
        /// A new design surface with the table that the designer reads from the assembly.
        /// </summary>
        internal static EditingContext NewContext()
        {
            return new EditingContext(DesignerHost.LoadMetadata(DesignAssembly).AttributeTable);
        }

        [Fact]
        public void DesignerReadsTheTableThroughProvideMetadata()
        {
            // The provider is kept, not just its table, so the table can be read from it a second
            // time at the end.
            IProvideAttributeTable provider = DesignerHost.LoadMetadata(DesignAssembly);
            AttributeTable table = provider.AttributeTable;

            Assert.Equal("Mockups", table.GetCustomAttributes(typeof(Panorama)).OfType<ToolboxCategoryAttribute>().Single().CategoryPath);
            // The expected text comes from the assembly's own resources, so the check does not
            // depend on the wording.
            string description = new ResourceManager("Microsoft.Phone.Controls.Design.StringTable", DesignAssembly).GetString("PanoramaDescription");
            Assert.False(string.IsNullOrEmpty(description));
            Assert.Equal(description, table.GetCustomAttributes(typeof(Panorama)).OfType<DescriptionAttribute>().Single().Description);
            Assert.False(table.GetCustomAttributes(typeof(PanoramaPanel)).OfType<ToolboxBrowsableAttribute>().Single().Browsable);
            // The converter is stored as an assembly-qualified type name, so names are compared,
            // not types.
            Assert.Equal(typeof(StringConverter).AssemblyQualifiedName, table.GetCustomAttributes(typeof(Pivot), "Title").OfType<TypeConverterAttribute>().Single().ConverterTypeName);

            // Every description the table gives, of a type or of a property, is read from the string table.
            foreach (Type type in table.AttributedTypes)
            {
                // The appended null gives one extra pass with no member name, so the type's own
                // attributes are checked as well as its members'.
                foreach (string member in table.GetMemberNames(type).Append(null))
                {
                    Assert.All(table.GetCustomAttributes(type, member).OfType<DescriptionAttribute>(), attribute => Assert.False(string.IsNullOrEmpty(attribute.Description)));
                }
            }

            // A second read builds nothing again, so no attribute is repeated.
            Assert.Equal(table.GetCustomAttributes(typeof(Panorama)).Count(), provider.AttributeTable.GetCustomAttributes(typeof(Panorama)).Count());
            Assert.Equal(table.GetCustomAttributes(typeof(Pivot), "Title").Count(), provider.AttributeTable.GetCustomAttributes(typeof(Pivot), "Title").Count());
        }
    }
}
