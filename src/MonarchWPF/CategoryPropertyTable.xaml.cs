/*
 * Edits a mapping from SolidWorks values to Onshape metadata category ids. On construction, it
 * starts loading the company's categories, fills the category combo box with their names, and
 * turns each usable entry of the given table into a grid row that shows the category name for its
 * id. Save reads the grid back, resolves each row's category name to an id, stores the result in
 * SubstitutionValues and sets DialogResult to true. Delete rebuilds the grid from the rows that
 * are not selected. Both name and id lookups read the loaded categories array, so they depend on
 * the load having finished.
 */
#nullable disable
using Newtonsoft.Json;
using OnshapeApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static OnshapeApi.APIWrapper;

namespace MonarchWPF
{
    /// <summary>
    /// Interaction logic for CategoryPropertyTable.xaml
    /// </summary>
    public partial class CategoryPropertyTable : Window
    {
        public Dictionary<string, string> SubstitutionValues {get;set;} = new Dictionary<string, string>();
        public OnshapeMetadataCategory[] categories { get; set; }

        public CategoryPropertyTable()
        {
            InitializeComponent();
            SubstitutionValues = new Dictionary<string, string>();
            GetCategories(SubstitutionValues);
        }

        public CategoryPropertyTable(Dictionary<string, string> table)
        {
            InitializeComponent();
            // The incoming table is only read to build grid rows; SubstitutionValues stays empty
            // until Save fills it.
            SubstitutionValues = new Dictionary<string, string>();
            GetCategories(table);
        }

        /// <summary>
        /// Being async void, the constructor does not wait for this, so the grid and combo box stay
        /// empty until the request completes, and any exception is not passed back to the caller.
        /// </summary>
        public async void GetCategories(Dictionary<string, string> table)
        {
            APIWrapper apiWrapper = new APIWrapper(null, null, null);

            OnshapeMetadataCategory[] cats = await apiWrapper.GetMetadataCategoriesAsync(GlobalAuth.CompanyId);
            categories = cats;

            List<string> catNames = new List<string>();
            foreach (OnshapeMetadataCategory category in categories)
            {
                catNames.Add(category.name);
            }
            cbOnshapeCategory.ItemsSource = catNames.ToArray();

            List<CategoryMappingRow> mappingRows = new List<CategoryMappingRow>();
            foreach (string key in table.Keys)
            {
                // Entries with an empty id are skipped, as are ids that match no loaded category
                // (GetDisplayName returns ""), so such entries never reach the grid and are lost
                // on Save.
                if (string.IsNullOrEmpty(table[key]))
                    continue;

                string return_value = GetDisplayName(table[key]);
                if (!string.IsNullOrEmpty(return_value))
                {
                    mappingRows.Add(new CategoryMappingRow(key, table[key], return_value));
                }
            }


            dgTable.ItemsSource = mappingRows;
        }

        /// <summary>
        /// Returns the id of the first category whose name matches, or "" if none does.
        /// </summary>
        public string GetCategoryId(string name)
        {
            foreach (OnshapeMetadataCategory category in categories)
            {
                if (category.name == name) return category.id;
            }

            return "";
        }

        public string GetDisplayName(string id)
        {
            foreach (OnshapeMetadataCategory category in categories)
            {
                if (category.id == id) return category.name;

            }

            return "";
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            // Rebuilt wholly from the grid, so deleted or skipped entries are not carried over.
            SubstitutionValues = new Dictionary<string, string>();
            foreach (var item in dgTable.Items)
            {
                if (item.GetType() == typeof(CategoryMappingRow))
                {

                    CategoryMappingRow row = (CategoryMappingRow)item;
                    // Dictionary keys cannot be null, so a missing SolidWorks value is stored
                    // under "". Only the first row for each key is kept, and later duplicates are
                    // ignored.
                    if (row.SolidworksValue == null) row.SolidworksValue = "";
                    if (!SubstitutionValues.ContainsKey(row.SolidworksValue))
                    {
                        // OnshapeValue is recomputed from the chosen name, so a name that matches
                        // no category saves "".
                        row.OnshapeValue = GetCategoryId(row.OnshapeCategoryName);
                        SubstitutionValues.Add(row.SolidworksValue, row.OnshapeValue);
                    }
                }
            }
            this.Close();
        }

        private void Delete(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Assigns a new list of unselected rows as the source rather than removing rows in place.
        /// </summary>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            List<CategoryMappingRow> rows = new List<CategoryMappingRow>();
            foreach (var item in dgTable.Items)
            {
                if (item.GetType() == typeof(CategoryMappingRow))
                {
                    CategoryMappingRow row = (CategoryMappingRow)item;

                    if (!row.IsSelected)
                    {
                        rows.Add(row);
                    }
                }
            }
            dgTable.ItemsSource = rows;
        }
    }


    /// <summary>
    /// One grid row. It holds a SolidWorks value, its Onshape category id, and the category name
    /// that is shown and chosen. IsSelected marks the row for Delete.
    /// </summary>
    public class CategoryMappingRow
    {
        [JsonProperty("solidworksValue")]
        public string SolidworksValue { get; set; } = null!;

        [JsonProperty("onshapeValue")]
        public string OnshapeValue { get; set; } = null!;

        [JsonProperty("onshapeCategoryName")]
        public string OnshapeCategoryName { get; set; } = null!;

        [JsonProperty("isSelected")]
        public bool IsSelected { get; set; }

        public CategoryMappingRow() { }
        public CategoryMappingRow(string sw, string os, string onshapeCategoryName)
        {
            SolidworksValue = sw;
            OnshapeValue = os;
            OnshapeCategoryName = onshapeCategoryName;

        }
    }
}
