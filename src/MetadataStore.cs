/*
 * Builds the design-time metadata for the Panorama, PanoramaItem, Pivot and PivotItem controls,
 * including descriptions, toolbox categories, property categories, designer features and item
 * factories. On its first read, the AttributeTable getter creates one AttributeTableBuilder and
 * fills it by calling the four BuildAttributeTable methods. Those methods register every entry
 * through the two AddAttribute helpers. The builder is the only shared state, and the helpers
 * write straight into it, so they may run only after the getter has created it. Several attribute
 * instances are static and shared between many registrations.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Primitives;
using Microsoft.Phone.Controls.Design.Properties;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.PropertyEditing;
using Microsoft.Windows.Design.Model;

namespace Microsoft.Phone.Controls.Design
{
    /// <summary>
    /// Implements the designer framework's IProvideAttributeTable, whose AttributeTable property
    /// hands the finished metadata to the designer.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Stays null until AttributeTable is first read; once filled it is kept, so the
        /// registrations run once per MetadataStore instance.
        /// </summary>
        private AttributeTableBuilder attributeTableBuilder;

        public AttributeTable AttributeTable
        {
            get
            {
                // Because of this guard, the four build calls happen only on the first read; later
                // reads reuse the filled builder instead of registering everything again.
                if (null == attributeTableBuilder)
                {
                    attributeTableBuilder = new AttributeTableBuilder();

                    // The build calls must follow the assignment above, because AddAttribute
                    // dereferences attributeTableBuilder and would throw a NullReferenceException
                    // while it is null.
                    BuildAttributeTable_Panorama();

                    BuildAttributeTable_PanoramaItem();

                    BuildAttributeTable_Pivot();

                    BuildAttributeTable_PivotItem();
                }
                // CreateTable is called on every read, so the table itself is not cached, only the
                // builder behind it.
                return attributeTableBuilder.CreateTable();
            }
        }

        /// <summary>
        /// Attribute instances shared by the registrations below; MockupsToolCategory, for example,
        /// is applied to all four controls rather than allocated per call.
        /// </summary>
        private static readonly ToolboxCategoryAttribute MockupsToolCategory = new ToolboxCategoryAttribute("Mockups");
        private static readonly CategoryAttribute CommonPropertiesCategory = new CategoryAttribute("Common Properties");
        private static readonly ToolboxBrowsableAttribute ToolboxBrowsableFalse = new ToolboxBrowsableAttribute(false);
        private static readonly ToolboxBrowsableAttribute ToolboxBrowsableTrue = new ToolboxBrowsableAttribute(true);
        private static readonly BrowsableAttribute NotBrowsable = new BrowsableAttribute(false);
        private static readonly AlternateContentPropertyAttribute AlternateContentProperty = new AlternateContentPropertyAttribute();

        /// <summary>
        /// Registers an attribute on one named property of T; the name is a plain string, so a
        /// misspelt property name is not caught by the compiler.
        /// </summary>
        private void AddAttribute<T>(string propertyName, Attribute attribute)
        {
            attributeTableBuilder.AddCustomAttributes(typeof(T), propertyName, attribute);
        }

        /// <summary>
        /// Registers an attribute on the type T itself; this overload carries the descriptions,
        /// toolbox categories, features and toolbox visibility.
        /// </summary>
        private void AddAttribute<T>(Attribute attribute)
        {
            attributeTableBuilder.AddCustomAttributes(typeof(T), attribute);
        }

        /// <summary>
        /// Panorama gets a description, the Mockups toolbox category and three features; its Items
        /// property gets a new-item type with PanoramaItemFactory as the factory; HeaderTemplate
        /// and Title go into Common Properties.
        /// </summary>
        private void BuildAttributeTable_Panorama()
        {
            // Class description
            AddAttribute<Panorama>(new DescriptionAttribute(StringTable.PanoramaDescription));
            AddAttribute<Panorama>(MockupsToolCategory);

            // Add features (initializers, context menus, adorners, etc.)
            AddAttribute<Panorama>(new FeatureAttribute(typeof(PanoramaInitializer)));
            // This feature supplies the context-menu command that appends a PanoramaItem
            // containing an empty Grid.
            AddAttribute<Panorama>(new FeatureAttribute(typeof(PanoramaContextMenuProvider)));
            // This feature makes the design surface show the first item while DefaultItem is
            // unset, without writing any value into the markup.
            AddAttribute<Panorama>(new FeatureAttribute(typeof(PanoramaCustomDesignModeValueProvider)));

            // Add behaviors (IPropertySuppliers, policies, etc.)
            AddAttribute<Panorama>("Items", new NewItemTypesAttribute(typeof(PanoramaItem)) { FactoryType = typeof(PanoramaItemFactory) });

            // Property categories and descriptions
            AddAttribute<Panorama>("HeaderTemplate", CommonPropertiesCategory);
            AddAttribute<Panorama>("HeaderTemplate", new DescriptionAttribute(StringTable.PanoramaHeaderTemplateDescription));
            AddAttribute<Panorama>("Title", CommonPropertiesCategory);
            AddAttribute<Panorama>("Title", new DescriptionAttribute(StringTable.PanoramaTitleDescription));
            // The StringConverter lets the property window edit Title as typed text; Header on
            // both item types is handled the same way below.
            AddAttribute<Panorama>("Title", new TypeConverterAttribute(typeof(StringConverter)));
            // TitleTemplate and DefaultItem get descriptions only and, unlike Title, are placed in
            // no category here.
            AddAttribute<Panorama>("TitleTemplate", new DescriptionAttribute(StringTable.TitleTemplateDescription));
            AddAttribute<Panorama>("DefaultItem", new DescriptionAttribute(StringTable.PanoramaDefaultItemDescription));

            // Hide dependent controls in the Toolbox
            AddAttribute<PanoramaPanel>(ToolboxBrowsableFalse);
            AddAttribute<PanningBackgroundLayer>(ToolboxBrowsableFalse);
            AddAttribute<PanningLayer>(ToolboxBrowsableFalse);
            AddAttribute<PanningTitleLayer>(ToolboxBrowsableFalse);
        }

        /// <summary>
        /// PanoramaItem gets an initializer and an adorner instead of a context menu, and it has no
        /// new-item factory of its own.
        /// </summary>
        private void BuildAttributeTable_PanoramaItem()
        {
            // Class description
            AddAttribute<PanoramaItem>(new DescriptionAttribute(StringTable.PanoramaItemDescription));
            AddAttribute<PanoramaItem>(MockupsToolCategory);

            // Add features (initializers, context menus, adorners, etc.)
            AddAttribute<PanoramaItem>(new FeatureAttribute(typeof(PanoramaItemInitializer)));
            AddAttribute<PanoramaItem>(new FeatureAttribute(typeof(PanoramaItemAdorner)));

            // Property categories and descriptions
            AddAttribute<PanoramaItem>("Header", CommonPropertiesCategory);
            AddAttribute<PanoramaItem>("Header", new DescriptionAttribute(StringTable.PanoramaItemHeaderDescription));
            AddAttribute<PanoramaItem>("Header", new TypeConverterAttribute(typeof(StringConverter)));

            AddAttribute<PanoramaItem>("HeaderTemplate", new DescriptionAttribute(StringTable.HeaderTemplateDescription));
            // Orientation joins Header in Common Properties, while HeaderTemplate above only gets
            // a description.
            AddAttribute<PanoramaItem>("Orientation", CommonPropertiesCategory);
            AddAttribute<PanoramaItem>("Orientation", new DescriptionAttribute(StringTable.OrientationDescription));
        }

        /// <summary>
        /// Pivot follows the same pattern as Panorama, except that it registers no design-mode
        /// value provider; it also adds SelectedIndex to Common Properties and describes
        /// SelectedItem.
        /// </summary>
        private void BuildAttributeTable_Pivot()
        {
            // Class description
            AddAttribute<Pivot>(new DescriptionAttribute(StringTable.PivotDescription));
            AddAttribute<Pivot>(MockupsToolCategory);

            // Add features (initializers, context menus, adorners, etc.)
            AddAttribute<Pivot>(new FeatureAttribute(typeof(PivotInitializer)));
            AddAttribute<Pivot>(new FeatureAttribute(typeof(PivotContextMenuProvider)));

            // Add behaviors (IPropertySuppliers, policies, etc.)
            AddAttribute<Pivot>("Items", new NewItemTypesAttribute(typeof(PivotItem)) { FactoryType = typeof(PivotItemFactory) });

            // Property categories and descriptions
            AddAttribute<Pivot>("HeaderTemplate", CommonPropertiesCategory);
            AddAttribute<Pivot>("HeaderTemplate", new DescriptionAttribute(StringTable.PivotHeaderTemplateDescription));
            AddAttribute<Pivot>("SelectedIndex", CommonPropertiesCategory);
            AddAttribute<Pivot>("SelectedIndex", new DescriptionAttribute(StringTable.SelectedIndexDescription));
            AddAttribute<Pivot>("SelectedItem", new DescriptionAttribute(StringTable.SelectedItemDescription));
            AddAttribute<Pivot>("Title", CommonPropertiesCategory);
            AddAttribute<Pivot>("Title", new DescriptionAttribute(StringTable.TitleDescription));
            AddAttribute<Pivot>("Title", new TypeConverterAttribute(typeof(StringConverter)));
            AddAttribute<Pivot>("TitleTemplate", new DescriptionAttribute(StringTable.TitleTemplateDescription));

            // Hide dependent controls in the Toolbox
            AddAttribute<PivotHeaderItem>(ToolboxBrowsableFalse);
            AddAttribute<PivotHeadersControl>(ToolboxBrowsableFalse);
        }

        /// <summary>
        /// PivotItem gets an initializer, an adorner and Header settings; the adorner, through its
        /// item policy, turns the Pivot to the page of the item being edited.
        /// </summary>
        private void BuildAttributeTable_PivotItem()
        {
            // Class description
            AddAttribute<PivotItem>(new DescriptionAttribute(StringTable.PivotItemDescription));
            AddAttribute<PivotItem>(MockupsToolCategory);

            // Add features (initializers, context menus, adorners, etc.)
            AddAttribute<PivotItem>(new FeatureAttribute(typeof(PivotItemInitializer)));
            AddAttribute<PivotItem>(new FeatureAttribute(typeof(PivotItemAdorner)));

            // Property categories and descriptions
            AddAttribute<PivotItem>("Header", CommonPropertiesCategory);
            AddAttribute<PivotItem>("Header", new DescriptionAttribute(StringTable.HeaderDescription));
            AddAttribute<PivotItem>("Header", new TypeConverterAttribute(typeof(StringConverter)));
        }
    }
}
