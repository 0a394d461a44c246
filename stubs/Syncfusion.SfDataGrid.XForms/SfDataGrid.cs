// Stand-in for Syncfusion's SfDataGrid: rows drawn through the column's CellTemplate, filtered by View.Filter on RefreshFilter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum ColumnSizer { None, Star }
    public enum SelectionMode { None }

    public class GridColumn
    {
        public string HeaderText { get; set; }
        public string MappingName { get; set; }
        public FontAttributes HeaderFontAttribute { get; set; }
    }

    public class GridTemplateColumn : GridColumn
    {
        public DataTemplate CellTemplate { get; set; }
    }

    public class GridSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; set; }
    }

    public class CollectionView
    {
        internal Predicate<object> Applied;
        public Predicate<object> Filter { get; set; }
        public void RefreshFilter() => Applied = Filter;
    }

    public class SfDataGrid : View
    {
        readonly Rows rows = new Rows();
        IEnumerable itemsSource;

        public IEnumerable ItemsSource { get { return itemsSource; } set { itemsSource = value; View = new CollectionView(); } }
        public CollectionView View { get; private set; }
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
        /// <summary>
        /// AutoGenerateColumns, ColumnSizer and RowHeight are stored here but never change the
        /// drawn rows.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }
        public ColumnSizer ColumnSizer { get; set; }
        public double RowHeight { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public event EventHandler<GridSelectionChangedEventArgs> SelectionChanged;

        List<(object Item, List<string> Parts)> Draw()
        {
            var filter = View?.Applied ?? (item => true);
            // Only the first template column is drawn, and a grid with none throws here; the real
            // SfDataGrid draws every column, text columns included.
            var template = Columns.OfType<GridTemplateColumn>().First().CellTemplate;
            return rows.Draw(this, itemsSource?.Cast<object>().ToList().Where(i => filter(i)), template);
        }

        internal override void Draw(List<string> lines) => Rows.Add(lines, Label, Draw());

        // A tapped row is reported whatever SelectionMode says.
        internal override bool Tap(string target)
        {
            var item = Rows.Find(Draw(), target);
            if (item == null) return false;
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs { AddedItems = new List<object> { item } });
            return true;
        }
    }
}
