// Stand-in for Syncfusion's SfComboBox (a paid licence, not to be used): a plain view holding its
// items and selection, bindable both ways; it draws nothing (there is no renderer).
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfComboBox.XForms
{
    public enum MultiSelectMode { None, Token, Delimiter }

    public enum TokensWrapMode { None, Wrap }
}

namespace Syncfusion.XForms.ComboBox
{
    using Syncfusion.SfComboBox.XForms;

    public class TokenSettings : BindableObject
    {
        public double FontSize { get; set; }
    }

    public class SfComboBox : ContentView
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfComboBox));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectedIndicesProperty = BindableProperty.Create(nameof(SelectedIndices), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
            propertyChanged: (combo, oldValue, newValue) => ((SfComboBox)combo).SelectIndices(newValue as IEnumerable));
        public static readonly BindableProperty WatermarkProperty = BindableProperty.Create(nameof(Watermark), typeof(string), typeof(SfComboBox));

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object SelectedIndices { get => GetValue(SelectedIndicesProperty); set => SetValue(SelectedIndicesProperty, value); }
        public string Watermark { get => (string)GetValue(WatermarkProperty); set => SetValue(WatermarkProperty, value); }
        /// <summary>
        /// These settings are only stored and nothing in this stub reads them, whereas in
        /// Syncfusion's SfComboBox they shape what is drawn, such as DisplayMemberPath naming the
        /// item property shown as each item's text.
        /// </summary>
        public double TextSize { get; set; }
        public string DisplayMemberPath { get; set; }
        public bool EnableAutoSize { get; set; }
        public MultiSelectMode MultiSelectMode { get; set; }
        public TokensWrapMode TokensWrapMode { get; set; }
        public bool EnableSelectionIndicator { get; set; }
        public bool IsSelectedItemsVisibleInDropDown { get; set; }
        public bool IsEditableMode { get; set; }
        public TokenSettings TokenSettings { get; set; }

        /// <summary>Selecting indices selects those items of the data source (all of them, in a multi-select mode).</summary>
        void SelectIndices(IEnumerable indices)
        {
            if (indices == null || DataSource == null) return;
            var items = DataSource.Cast<object>().ToList();
            var selected = new ObservableCollection<object>(indices.Cast<int>().Select(i => items[i]));
            SelectedItem = MultiSelectMode == MultiSelectMode.None ? selected.FirstOrDefault() : selected;
        }
    }
}
