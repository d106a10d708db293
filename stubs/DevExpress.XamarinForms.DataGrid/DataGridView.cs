// Stand-in for DevExpress' DataGridView (no registry serves DevExpress.XamarinForms.Grid). It draws
// nothing: it keeps its bound rows, its columns and the settings that the XAML gives it.
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/datagrid", "DevExpress.XamarinForms.DataGrid")]

namespace DevExpress.XamarinForms.DataGrid
{
    public class DataGridView : View
    {
        /// <summary>
        /// Registered with no property-changed callback, so setting new rows rebuilds nothing here;
        /// DevExpress's grid redraws its rows when ItemsSource changes.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGridView));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public IList<GridColumn> Columns { get; } = new List<GridColumn>();

        public ColumnHeaderStyle ColumnHeaderStyle { get; set; }

        public double ColumnHeaderHeight { get; set; }

        public bool ShowAutoFilterRow { get; set; }

        public double RowHeight { get; set; }
    }

    public class ColumnHeaderStyle
    {
        public Color BackgroundColor { get; set; }

        public Thickness Padding { get; set; }

        public double FontSize { get; set; }

        public Color FontColor { get; set; }

        public FontAttributes FontAttributes { get; set; }

        public double HorizontalLineThickness { get; set; }
    }

    public abstract class GridColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }

        public double MinWidth { get; set; }

        public FontAttributes HeaderFontAttributes { get; set; }

        public Thickness Padding { get; set; }

        public TextAlignment HorizontalContentAlignment { get; set; }
    }

    public class TextColumn : GridColumn
    {
    }

    public class NumberColumn : GridColumn
    {
    }
}
