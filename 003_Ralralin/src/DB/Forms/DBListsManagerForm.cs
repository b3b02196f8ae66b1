/*
 * Lets the user browse, create, edit, delete and merge the entries of fifteen reference lists
 * stored through EFcBioModel, showing one list at a time in a single grid. Each DbListDescription
 * bundles the delegates that fill the shared DataTable, check whether a name exists, delete an
 * entry and merge entries, plus an IItemEditor that the constructor builds on one shared panel and
 * pair of text boxes. Choosing a list in the combo refills _table with a fresh context while the
 * grid is unbound, then rebinds it through _bindingSource and recomputes the buttons. Create and
 * edit lock the grid until save or cancel. A successful save, a delete or a merge reloads the
 * remembered list through SetDbEntitiyIndex and then resets the buttons. _def_managers and
 * _def_types are matched by position, and the grid's first column carries the entry's name, which
 * the handlers read as its key.
 */
using DraleTix;
using Microsoft.EntityFrameworkCore;
using IxlaLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.DB.Forms
{
    public partial class DBListsManagerForm : Form
    {
        /// <summary>
        /// Implementations rebuild the table's columns and append one row per entry, reading
        /// through the given context.
        /// </summary>
        public delegate void FillTableDlg(EFcBioModel dbContext, DataTable table);
        /// <summary>
        /// Removes the named entry. OnItemRemovingHandler calls SaveChanges on the same context
        /// after this returns.
        /// </summary>
        public delegate void DeleteItemDlg(EFcBioModel dbContext, String itemName);
        /// <summary>
        /// Answers whether an entry with exactly this name is already in the list.
        /// OnItemMergeHandler skips the check when the delegate is null.
        /// </summary>
        public delegate Boolean IsItemAlrExistsDlg(EFcBioModel dbContext, String itemName);
        /// <summary>
        /// Repoints records that use any name in mergeItems to the entry named itemName. The
        /// implementations here call SaveChanges on the context themselves.
        /// </summary>
        public delegate void MergeItemsDlg(EFcBioModel dbContext, String itemName, List<String> mergeItems);

        /// <summary>
        /// One reference list as the combo and the handlers see it: a caption and the delegates
        /// that act on the list. A null delegate means the list lacks that operation, and the
        /// handlers test for null before calling IsItemAlrExists and MergeItems.
        /// </summary>
        public class DbListDescription
        {
            private string _db_name;
            /// <summary>
            /// The array initializer leaves this null, and the form's constructor fills it for
            /// every list.
            /// </summary>
            private IItemEditor _edit_dlg;
            private FillTableDlg _fill_dlg;
            private DeleteItemDlg _delete_dlg;
            private IsItemAlrExistsDlg _exists_dlg;
            private MergeItemsDlg _merge_dlg;

            /// <summary>
            /// The caption is shown in the combo box. Its position in _def_managers must match
            /// _def_types, which OnListControlSelectedRowChanged reads by the selected index.
            /// </summary>
            public string DbEntityName { get => _db_name; set => _db_name = value; }
            /// <summary>
            /// The constructor replaces this for every list, so it is set once the form exists.
            /// OnListControlSelectedRowChanged allows merging only when it is set.
            /// </summary>
            public IItemEditor ItemEditor { get => _edit_dlg; set => _edit_dlg = value; }
            /// <summary>
            /// Called on each combo change with a new context and the shared _table, after the
            /// table's rows have been cleared.
            /// </summary>
            public FillTableDlg FillListItemsTable { get => _fill_dlg; set => _fill_dlg = value; }
            /// <summary>
            /// OnItemRemovingHandler compares this with each Delete* method to pick its first
            /// question, so a list whose delegate matches none of them gets only the general
            /// confirmation.
            /// </summary>
            public DeleteItemDlg DeleteItem { get => _delete_dlg; set => _delete_dlg = value; }
            /// <summary>
            /// Null for the diagram, marker, time segmentation and dynamic measurement lists, where
            /// no duplicate check is made.
            /// </summary>
            public IsItemAlrExistsDlg IsItemAlrExists { get => _exists_dlg; set => _exists_dlg = value; }
            /// <summary>
            /// Null for the categories list and for every list from views onward, which leaves
            /// OnItemMergeHandler returning at once.
            /// </summary>
            public MergeItemsDlg MergeItems { get => _merge_dlg; set => _merge_dlg = value; }
        }
        /// <summary>
        /// Contract between the form and a per-list editor. The form calls DisplayItem with a fresh
        /// context when a row is shown or editing starts, PrepareNewItem when creation starts and
        /// SaveItem when the user saves, and it toggles Enabled to lock the editor outside create
        /// and edit modes.
        /// </summary>
        public interface IItemEditor
        {
            /// <summary>
            /// Loads the entry with this name for display. The name always comes from the first
            /// cell of a grid row.
            /// </summary>
            void DisplayItem(EFcBioModel dbContext, String itemName);

            /// <summary>
            /// Readies the editor for a new entry. The form calls it without a name.
            /// </summary>
            void PrepareNewItem(string defaultName = default);

            /// <summary>
            /// A false result makes the form show an error message instead of reloading the list.
            /// </summary>
            Boolean SaveItem(EFcBioModel dbContext);

            /// <summary>
            /// OnLoad sets these on the editor that is current at load time to place it on the
            /// form.
            /// </summary>
            System.Drawing.Point Location { get; set; }
            System.Drawing.Size Size { get; set; }
            Boolean Enabled { get; set; }
        }

        /// <summary>
        /// Index of the archive flag column. Rows are tested with Equals(value, true), so a null or
        /// DBNull cell counts as not archived.
        /// </summary>
        private int _arch_col_inx = (int)SharedTableDef.Arch;
        /// <summary>
        /// Static, so every instance of the form shares one remembered list index.
        /// SetDbEntitiyIndex() without an argument reloads this list.
        /// </summary>
        private static int _last_entity_index;
        /// <summary>
        /// The editor of the list chosen in the combo. It starts as the first list's editor and is
        /// swapped in OnEntityComboDataChanged.
        /// </summary>
        private IItemEditor _edit_item_editor;
        /// <summary>
        /// One table object serves every list: a combo change clears its rows and lets the fill
        /// delegate rebuild its columns, so the binding source keeps the same data source
        /// throughout.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Sits between _table and the grid. Its CurrentItemChanged is unhooked from
        /// OnListControlSelectedRowChanged during delete and merge reloads and hooked up again
        /// afterwards.
        /// </summary>
        private BindingSource _bindingSource;
        /// <summary>
        /// Container of designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SplitContainer _split_container;
        /// <summary>
        /// The create, edit, remove, merge, save and cancel buttons are switched as groups by
        /// SetButtonStates (browse), the create and edit handlers (editing), and ShowCurrentItem
        /// with OnListControlSelectedRowChanged (per selected row).
        /// </summary>
        private Button _create_item_btn;
        private Button _edit_item_btn;
        private Button _remove_item_btn;
        private Panel _buttons_panel;
        private Button _save_item_btn;
        private ToolTip _tool_tip;
        private Button _cancel_item_btn;
        private Button _merge_items_btn;
        /// <summary>
        /// Its first column is the id, which the fill code sets to the entry name, so Cells[0] is
        /// the key the handlers pass on. It is disabled while an entry is being created or edited
        /// so the selection can't move under the editor.
        /// </summary>
        private DataGridView ListControl;
        private Label _entities_label;
        /// <summary>
        /// Its items are read as DbListDescription objects, and its SelectedIndex also indexes
        /// _def_types.
        /// </summary>
        private ComboBox _entities_combo;

        /// <summary>
        /// Field initializers have already run at this point, so _def_managers exists before the
        /// loop uses it.
        /// </summary>
        public DBListsManagerForm()
        {
            // Creates the controls, among them the shared panel and text boxes the editors below
            // are built on.
            InitializeComponent();
            // Pairs _def_types[i] with _def_managers[i], so the two arrays must have the same
            // length and order. A shorter _def_types throws an index error here.
            for (int i = 0; i < _def_managers.Length; i++)
                _def_managers[i].ItemEditor = new DbListItemEditor(_def_types[i], _def_managers[i], _item_panel, _item_name_box, _item_description_box);
            // Current until the first combo change. OnLoad places and disables this editor.
            _edit_item_editor = _def_managers[0].ItemEditor;
        }

        /// <summary>
        /// One entry per reference list. The array order is the combo order, and the combo order is
        /// the _def_types order. The last five lists have no existence check, and categories and
        /// the lists from "Вид проекции" onward have no merge delegate.
        /// </summary>
        private DbListDescription[] _def_managers = new DbListDescription[]
        {
            new DbListDescription() {   DbEntityName = "Должность",
                                        FillListItemsTable = FillDataTableWithProfessions,
                                        IsItemAlrExists = IsProfessionAlreadyExists,
                                        DeleteItem = DeleteProfessionItem,
                                        MergeItems = MergeProfessions,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Учреждение",
                                        FillListItemsTable = FillDataTableWithOrganizations,
                                        IsItemAlrExists = IsOrganizationAlreadyExists,
                                        DeleteItem = DeleteOrganizationItem,
                                        MergeItems = MergeOrganizations,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Тип обследования",
                                        FillListItemsTable = FillDataTableWithTestTypes,
                                        IsItemAlrExists = IsTestTypeAlreadyExists,
                                        DeleteItem = DeleteTesttypeItem,
                                        MergeItems = MergeTestTypes,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Измерительная шкала",
                                        FillListItemsTable = FillDataTableWithMeasureSystems,
                                        IsItemAlrExists = IsMeasureSystemAlreadyExists,
                                        DeleteItem = DeleteMeasureSystemItem,
                                        MergeItems = MergeMeasureSystems,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Вид ходунков",
                                        FillListItemsTable = FillDataTableWithAmbulatoryAids,
                                        IsItemAlrExists = IsAmbulatoryAidAlreadyExists,
                                        DeleteItem = DeleteAmbulatoryAidItem,
                                        MergeItems = MergeAmbulatoryAids,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Вспомогательное средство",
                                        FillListItemsTable = FillDataTableWithAssistiveDevices,
                                        IsItemAlrExists = IsAssistiveDevIsAlreadyExists,
                                        DeleteItem = DeleteAssistiveDeviceItem,
                                        MergeItems = MergeAssistiveDevs,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Категории пациентов",
                                        FillListItemsTable = FillDataTableWithCategories,
                                        IsItemAlrExists = IsCategoryAlreadyExists,
                                        DeleteItem = DeleteCategoryItem,
                                        MergeItems = null,
                                        ItemEditor = null },
                    new DbListDescription() {   DbEntityName = "Видеофайл контрольной камеры",
                                        FillListItemsTable = FillDataTableWithCaptureViews,
                                        IsItemAlrExists = IsCaptureViewAlreadyExists,
                                        DeleteItem = DeleteCaptureViewItem,
                                        MergeItems = MergeCaptureViews,
                                        ItemEditor = null },
            new DbListDescription() {   DbEntityName = "Вид проекции",
                                        FillListItemsTable = FillDataTableWithViews,
                                        IsItemAlrExists = IsViewAlreadyExists,
                                        DeleteItem = DeleteViewItem,
                                        MergeItems = null,
                                        ItemEditor = null   },

            new DbListDescription() {   DbEntityName = "План",
                                        FillListItemsTable = FillDataTableWithPlansDef,
                                        IsItemAlrExists = IsPlansDefAlreadyExists,
                                        DeleteItem = DeletePlansDefItem,
                                        MergeItems = null,
                                        ItemEditor = null   },

            new DbListDescription() {   DbEntityName = "Переменная",
                                        FillListItemsTable = FillDataTableWithVariablesDef,
                                        IsItemAlrExists = IsVariablesDefAlreadyExists,
                                        DeleteItem = DeleteVariablesDefItem,
                                        MergeItems = null,
                                        ItemEditor = null   },

            new DbListDescription() {   DbEntityName = "Диаграмма",
                                        FillListItemsTable = FillDataTableWithGraphsDef,
                                        IsItemAlrExists = null,
                                        DeleteItem = DeleteGraphsDefItem,
                                        MergeItems = null,
                                        ItemEditor = null   },

            new DbListDescription() {   DbEntityName = "Метка",
                                        FillListItemsTable = FillDataTableWithMarkersDef,
                                        IsItemAlrExists = null,
                                        DeleteItem = DeleteMarkersDefItem,
                                        MergeItems = null,
                                        ItemEditor = null   },

            new DbListDescription() {   DbEntityName = "Сегментирование по времени",
                                        FillListItemsTable = FillDataTableWithSegmentsDef,
                                        IsItemAlrExists = null,
                                        DeleteItem = DeleteSegmentsDefItem,
                                        MergeItems = null,
                                        ItemEditor = null   },

            new DbListDescription() {   DbEntityName = "Динамическое измерение",
                                        FillListItemsTable = FillDataTableWithDynMeasuresDef,
                                        IsItemAlrExists = null,
                                        DeleteItem = DeleteDynMeasuresDefItem,
                                        MergeItems = null,
                                        ItemEditor = null   },
        };

        /// <summary>
        /// Every operation gets its own short-lived context, so no tracked entities carry over
        /// between a delete, a merge and the refresh that follows.
        /// </summary>
        /// <summary>
        /// The kind of each list, in the combo order.
        /// </summary>
        static readonly DefinitionTypes[] _def_types =
        {
            DefinitionTypes.Professions, DefinitionTypes.Organizations, DefinitionTypes.Testtypes, DefinitionTypes.MeasureSystems,
            DefinitionTypes.AmbulatoryAids, DefinitionTypes.AssistiveDevices, DefinitionTypes.Categories, DefinitionTypes.CaptureViews,
            DefinitionTypes.Views, DefinitionTypes.Plans, DefinitionTypes.Variables, DefinitionTypes.Graphs,
            DefinitionTypes.Markers, DefinitionTypes.Segments, DefinitionTypes.DynMeasures,
        };

        /// <summary>
        /// Each call returns a new context. Handlers call it again for each query, display and save
        /// instead of keeping one context for the form's lifetime.
        /// </summary>
        EFcBioModel CreateEFcBioModel()
        {
            return new EFcBioModel();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Places and sizes the first list's editor and locks it until create or edit mode.
            _edit_item_editor.Location = new System.Drawing.Point(2, 182);
            _edit_item_editor.Size = new Size(374, 522);
            _edit_item_editor.Enabled = false;

            
            // Must run before the combo selection below, because the combo change handler clears
            // and refills _table, which does not exist until this call.
            InitDatagridView();

            // Shows the first list in the combo, matching the professions the grid was just filled
            // with.
            _entities_combo.SelectedIndex = 0;

            // Reads _table's row count, so it also depends on InitDatagridView having run.
            SetButtonStates();
        }

        /// <summary>
        /// Each FillDataTableWith* method only binds FillDataTableWithSharedDef to one
        /// DefinitionTypes value, which gives it the FillTableDlg signature the descriptions need.
        /// </summary>
        public static void FillDataTableWithCategories(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Categories);
        }
        public static void FillDataTableWithProfessions(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Professions);
        }
        public static void FillDataTableWithOrganizations(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Organizations);
        }
        public static void FillDataTableWithTestTypes(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Testtypes);
        }
        public static void FillDataTableWithMeasureSystems(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.MeasureSystems);
        }
        public static void FillDataTableWithAmbulatoryAids(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.AmbulatoryAids);
        }
        public static void FillDataTableWithAssistiveDevices(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.AssistiveDevices);
        }

        /// <summary>
        /// Capture views sort without the default-first key. See the CaptureViews case in the
        /// shared fill.
        /// </summary>
        public static void FillDataTableWithCaptureViews(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.CaptureViews);
        }
        public static void FillDataTableWithViews(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Views);
        }
        /// <summary>
        /// Plans through dynamic measures all read from SharedDefinitions, filtered by DefType
        /// inside the shared fill.
        /// </summary>
        public static void FillDataTableWithPlansDef(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Plans);
        }

        public static void FillDataTableWithVariablesDef(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Variables);
        }

        public static void FillDataTableWithGraphsDef(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Graphs);
        }

        public static void FillDataTableWithMarkersDef(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Markers);
        }

        public static void FillDataTableWithSegmentsDef(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.Segments);
        }

        public static void FillDataTableWithDynMeasuresDef(EFcBioModel dbContext, DataTable table)
        {
            FillDataTableWithSharedDef(dbContext, table, DefinitionTypes.DynMeasures);
        }

        /// <summary>
        /// Rebuilds the five columns, then appends one row per entry of the chosen kind. Rows are
        /// not removed here, so a caller reloading a list clears them first, as
        /// OnEntityComboDataChanged does. A DefinitionTypes value without a case leaves the table
        /// with columns and no new rows.
        /// </summary>
        public static void FillDataTableWithSharedDef(EFcBioModel dbContext, DataTable table, DefinitionTypes definitionType)
        {
            // Rebuilding makes every column read-only again. This is why the save and cancel
            // handlers unlock the archive, default and description columns after a reload.
            table.Columns.Clear();
            // The handlers index these columns through SharedTableDef and Cells[0], so reordering
            // them here changes what those indexes read.
            table.Columns.AddRange(new DataColumn[]
            {
                                            new DataColumn("id", System.Type.GetType("System.String"))  { ReadOnly = true, Caption = "id"},
                                            new DataColumn("name", System.Type.GetType("System.String"))  { ReadOnly = true, Caption = "Название"},
                                            new DataColumn("description", System.Type.GetType("System.String"))  { ReadOnly = true, Caption = "Описание"},
                                            new DataColumn("arch", System.Type.GetType("System.Boolean"))  { ReadOnly = true, DefaultValue = false, Caption = "Архивная"},
                                            new DataColumn("default", System.Type.GetType("System.Boolean"))  { ReadOnly = true, DefaultValue = false, Caption = "Используется по умолчанию"}
            });

            // Stores the name in both id and name, so the hidden id column still yields the name.
            // Nullable flags become plain booleans, with null giving false: IsArchive null and
            // IsDefault true add (name, name, description, false, true).
            void AddDefinitionRow(string name, string description, bool? isArchive, bool? isDefault)
            {
                table.Rows.Add(name, name, description, isArchive == true, isDefault == true);
            }
            
            // Every case except CaptureViews sorts the same way: default entries first (true sorts
            // before false under OrderByDescending), then non-archived before archived, then by
            // name. For a default A, an archived B and a plain C, the rows come out A, C, B.
            switch (definitionType)
            {
                case DefinitionTypes.Professions:
                    var professions = dbContext.Professions
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.ProfessionId);

                    // The sorted query runs on the given context when foreach enumerates it, so
                    // the rows arrive already in display order.
                    foreach (var definition in professions)
                        AddDefinitionRow(definition.ProfessionId, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;
                case DefinitionTypes.Organizations:
                    var organizations = dbContext.Organizations
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.OrganizationId);


                    foreach (var definition in organizations)
                        AddDefinitionRow(definition.OrganizationId, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.Testtypes:
                    var testtypes = dbContext.TestTypes
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.TestTypeName);

                    foreach (var definition in testtypes)
                        AddDefinitionRow(definition.TestTypeName, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.MeasureSystems:
                    var measureSystems = dbContext.MeasureSystems
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Name);

                    foreach (var definition in measureSystems)
                        AddDefinitionRow(definition.Name, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.AmbulatoryAids:
                    var ambulatoryAids = dbContext.AmbulatoryAids
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Name);

                    foreach (var definition in ambulatoryAids)
                        AddDefinitionRow(definition.Name, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.AssistiveDevices:
                    var assistiveDevices = dbContext.AssistiveDevices
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Name);

                    foreach (var definition in assistiveDevices)
                        AddDefinitionRow(definition.Name, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.Categories:
                    var categories = dbContext.SubjectCategories
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.CategoryName);

                    foreach (var definition in categories)
                        AddDefinitionRow(definition.CategoryName, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                 // Without the default-first key, a default capture view sorts among the others by
                 // its archive flag and name.
                 case DefinitionTypes.CaptureViews:
                    var items = dbContext.CaptureViews
                         .OrderBy(item => item.IsArchive == true)
                         .ThenBy(item => item.Name);

                    foreach (var definition in items)
                        AddDefinitionRow(definition.Name, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;


                case DefinitionTypes.Views:
                    var views = dbContext.Views
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Name);

                    foreach (var definition in views)
                        AddDefinitionRow(definition.Name, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;


                case DefinitionTypes.Plans:
                    // These six kinds share one SharedDefinitions set, so each query filters by
                    // DefType and uses Filename as the entry's name.
                    var plans = dbContext.SharedDefinitions.Where(item => item.DefType == DefinitionTypes.Plans)
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Filename);

                    foreach (var definition in plans)
                        AddDefinitionRow(definition.Filename, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.Variables:
                    var variables = dbContext.SharedDefinitions.Where(item => item.DefType == DefinitionTypes.Variables)
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Filename);

                    foreach (var definition in variables)
                        AddDefinitionRow(definition.Filename, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.Graphs:
                    var graphs = dbContext.SharedDefinitions.Where(item => item.DefType == DefinitionTypes.Graphs)
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Filename);

                    foreach (var definition in graphs)
                        AddDefinitionRow(definition.Filename, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.Markers:
                    var markers = dbContext.SharedDefinitions.Where(item => item.DefType == DefinitionTypes.Markers)
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Filename);

                    foreach (var definition in markers)
                        AddDefinitionRow(definition.Filename, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.Segments:
                    var segments = dbContext.SharedDefinitions.Where(item => item.DefType == DefinitionTypes.Segments)
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Filename);

                    foreach (var definition in segments)
                        AddDefinitionRow(definition.Filename, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                case DefinitionTypes.DynMeasures:
                    var averages = dbContext.SharedDefinitions.Where(item => item.DefType == DefinitionTypes.DynMeasures)
                        .OrderByDescending(item => item.IsDefault == true)
                        .ThenBy(item => item.IsArchive == true)
                        .ThenBy(item => item.Filename);

                    foreach (var definition in averages)
                        AddDefinitionRow(definition.Filename, definition.Description, definition.IsArchive, definition.IsDefault);
                    break;

                // An unknown kind adds no rows and leaves only the fresh columns.
                default:
                    break;
            }
        }

        /// <summary>
        /// Each check asks the database whether any entry of its kind has this exact name, using
        /// the same name field the fill code shows.
        /// </summary>
        static Boolean IsProfessionAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.Professions.Any(item => item.ProfessionId == itemName);
        }
        static Boolean IsOrganizationAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.Organizations.Any(item => item.OrganizationId == itemName);
        }
        static Boolean IsTestTypeAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.TestTypes.Any(item => item.TestTypeName == itemName);
        }
        static Boolean IsMeasureSystemAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.MeasureSystems.Any(item => item.Name == itemName);
        }
        static Boolean IsAmbulatoryAidAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.AmbulatoryAids.Any(item => item.Name == itemName);
        }
        static Boolean IsAssistiveDevIsAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.AssistiveDevices.Any(item => item.Name == itemName);
        }


        static Boolean IsCategoryAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.SubjectCategories.Any(item => item.CategoryName == itemName);
        }

        static Boolean IsCaptureViewAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.CaptureViews.Any(item => item.Name == itemName);
        }

        static Boolean IsViewAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.Views.Any(item => item.Name == itemName);
        }

        /// <summary>
        /// Shared-definition checks also filter by DefType, so a plan and a variable with the same
        /// filename don't count as duplicates of each other.
        /// </summary>
        static Boolean IsPlansDefAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.SharedDefinitions.Any(item => item.DefType == DefinitionTypes.Plans && item.Filename == itemName);
        }

        static Boolean IsVariablesDefAlreadyExists(EFcBioModel dbContext, String itemName)
        {
            return dbContext.SharedDefinitions.Any(item => item.DefType == DefinitionTypes.Variables && item.Filename == itemName);
        }


        /// <summary>
        /// Merging points the patients and referents of the merged professions at itemName. The
        /// entries being merged stay in the professions table. One SaveChanges at the end writes
        /// both updates together.
        /// </summary>
        static void MergeProfessions(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            // CheckProfession gets a new Profession carrying itemName, and its result is the
            // entity that the records are repointed to.
            Profession target = dbContext.CheckProfession(new Profession(itemName));
            // ToList loads the matching patients before their profession changes, so the query is
            // not being enumerated while entities are modified. A patient whose profession is the
            // target itself is simply pointed at the same entry again.
            foreach (var patt in dbContext.Patients.Where(patt => mergeItems.Contains(patt.Profession.ProfessionId)).ToList())
                patt.Profession = target;
            // Referents get the same rewrite on the same context, so both sets wait for the single
            // save.
            foreach (var proto in dbContext.Referents.Where(proto => mergeItems.Contains(proto.Profession.ProfessionId)).ToList())
                proto.Profession = target;
            dbContext.SaveChanges();
        }

        static void MergeOrganizations(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            // Find looks up the organization by key, checking entities the context already tracks
            // first. If none exists, a new Organization with itemName is added and saved along
            // with the rewrite, so merging X and Y into a new name Z adds Z and points every
            // referent of X or Y at Z.
            var target = dbContext.Organizations.Find(itemName) ?? dbContext.Organizations.Add(new Organization(itemName)).Entity;
            // Referents are the only records rewritten here. X and Y stay in the list afterwards.
            foreach (var item in dbContext.Referents.Where(item => mergeItems.Contains(item.Organization.OrganizationId)).ToList())
                item.Organization = target;
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Test types are referenced only by tests, so that is the only table rewritten.
        /// </summary>
        static void MergeTestTypes(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            // Find-or-add by test type name, then every test of a merged type points at the
            // target. The merged types themselves stay in the list.
            var target = dbContext.TestTypes.Find(itemName) ?? dbContext.TestTypes.Add(new TestType(itemName)).Entity;
            foreach (var item in dbContext.Tests.Where(item => mergeItems.Contains(item.TestType.TestTypeName)).ToList())
                item.TestType = target;
            dbContext.SaveChanges();
        }

        static void MergeMeasureSystems(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            // GetMeasureSystem looks up the target by name. A null result adds a new system with
            // itemName and a null second argument.
            var target = dbContext.GetMeasureSystem(itemName) ?? dbContext.MeasureSystems.Add(new MeasureSystem(itemName, null)).Entity;
            foreach (var item in dbContext.Tests.Where(item => mergeItems.Contains(item.MeasureSystem.Name)).ToList())
                item.MeasureSystem = target;
            dbContext.SaveChanges();
        }

        static void MergeAmbulatoryAids(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            // These lists look up the target by Name with FirstOrDefault, which queries the
            // database, and add a new entry with a null second argument when none matches.
            var target = dbContext.AmbulatoryAids.FirstOrDefault(aid => aid.Name == itemName) ?? dbContext.AmbulatoryAids.Add(new AmbulatoryAid(itemName, null)).Entity;
            foreach (var item in dbContext.Tests.Where(item => mergeItems.Contains(item.AmbulatoryAid.Name)).ToList())
                item.AmbulatoryAid = target;
            dbContext.SaveChanges();
        }

        static void MergeAssistiveDevs(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            var target = dbContext.AssistiveDevices.FirstOrDefault(dev => dev.Name == itemName) ?? dbContext.AssistiveDevices.Add(new AssistiveDevice(itemName, null)).Entity;
            // Tests whose assistive device name is in mergeItems are repointed. A test without a
            // device has no name to match, so it is left as it is.
            foreach (var item in dbContext.Tests.Where(item => mergeItems.Contains(item.AssistiveDevice.Name)).ToList())
                item.AssistiveDevice = target;
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Capture views are referenced by the tests captured with them.
        /// </summary>
        static void MergeCaptureViews(EFcBioModel dbContext, String itemName, List<String> mergeItems)
        {
            // When no view has this name, a new capture view is created with an empty byte array
            // as its second argument.
            var target = dbContext.CaptureViews.FirstOrDefault(cv => cv.Name == itemName) ?? dbContext.CaptureViews.Add(new CaptureView(itemName, new byte[0])).Entity;
            foreach (var item in dbContext.Tests.Where(item => mergeItems.Contains(item.CaptureView.Name)).ToList())
                item.CaptureView = target;
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Patients and referents are detached from the profession before its row is removed.
        /// </summary>
        public static void DeleteProfessionItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveProfession(itemName);
        }

        /// <summary>
        /// Referents are detached from the organization before its row is removed.
        /// </summary>
        public static void DeleteOrganizationItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveOrganization(itemName);
        }

        /// <summary>
        /// Tests are detached from the test type before its row is removed.
        /// </summary>
        public static void DeleteTesttypeItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveTestType(itemName);
        }

        /// <summary>
        /// Tests are detached from the measure system before its row is removed.
        /// </summary>
        public static void DeleteMeasureSystemItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveMeasureSystem(itemName);
        }

        /// <summary>
        /// Tests keep their record and only lose the walking aid, which is set to null.
        /// </summary>
        public static void DeleteAmbulatoryAidItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveAmbulatoryAid(itemName);
        }

        /// <summary>
        /// Forwards the name to the context. OnItemRemovingHandler calls SaveChanges on the same
        /// context afterwards, so changes the context tracks here are written then.
        /// </summary>
        public static void DeleteAssistiveDeviceItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveAssistiveDevice(itemName);
        }

        /// <summary>
        /// Tests are detached from the capture view before its row is removed.
        /// </summary>
        public static void DeleteCategoryItem(EFcBioModel dbContext, String itemName)
        {
            // Forwards the category name. This list has no first question in
            // OnItemRemovingHandler, only the general confirmation.
            dbContext.RemoveSubjectCategory(itemName);
        }

        /// <summary>
        /// Forwards the capture view name to the context, which the caller saves afterwards.
        /// </summary>
        public static void DeleteCaptureViewItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveCaptureView(itemName);
        }

        /// <summary>
        /// The view's links to tests go with it.
        /// </summary>
        public static void DeleteViewItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveView(itemName);
        }

        /// <summary>
        /// Removes the plan's shared definition.
        /// </summary>
        public static void DeletePlansDefItem(EFcBioModel dbContext, String itemName)
        {
            // Shared definitions are removed by name and DefType together, since the same Filename
            // may exist under several kinds.
            dbContext.RemoveSharedDefinition(itemName, DefinitionTypes.Plans);
        }

        /// <summary>
        /// Removes the variable's shared definition.
        /// </summary>
        public static void DeleteVariablesDefItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveSharedDefinition(itemName, DefinitionTypes.Variables);
        }

        /// <summary>
        /// The same name-and-kind removal for diagrams. This list and the three after it have no
        /// existence check but can still delete.
        /// </summary>
        public static void DeleteGraphsDefItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveSharedDefinition(itemName, DefinitionTypes.Graphs);
        }

        public static void DeleteMarkersDefItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveSharedDefinition(itemName, DefinitionTypes.Markers);
        }

        public static void DeleteSegmentsDefItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveSharedDefinition(itemName, DefinitionTypes.Segments);
        }

        public static void DeleteDynMeasuresDefItem(EFcBioModel dbContext, String itemName)
        {
            dbContext.RemoveSharedDefinition(itemName, DefinitionTypes.DynMeasures);
        }

        /// <summary>
        /// Builds the table once with the first list so the grid has columns to bind, then chains
        /// table, binding source and grid. Later list changes reuse this table and binding source.
        /// </summary>
        void InitDatagridView()
        {
            // A context of its own, used only for this first fill.
            var dbContext = CreateEFcBioModel();
            _table = new DataTable();
            DBListsManagerForm.FillDataTableWithProfessions(dbContext, _table);

            // Unlocks the archive and default columns, which the fill created read-only.
            _table.Columns[(int)SharedTableDef.Arch].ReadOnly = false;
            _table.Columns[(int)SharedTableDef.IsDefault].ReadOnly = false;

            // На появление "архива" не влияет!
            _table.Columns[(int)SharedTableDef.Description].ReadOnly = false;

            // The binding source must hold the table before the grid is bound, so the grid picks
            // up the columns at once.
            _bindingSource.DataSource = _table;
            ListControl.DataSource = _bindingSource;
            // Hidden because it repeats the name. It stays in the table because the handlers read
            // it as Cells[0].
            ListControl.Columns[(int)SharedTableDef.Id].Visible = false;
        }

        /// <summary>
        /// Resets to the browse state. Only removal depends on a current cell, an empty list takes
        /// its first entry, and everything else waits for a row selection.
        /// </summary>
        void SetButtonStates()
        {
            // CurrentCell is null on an empty grid, which leaves removal off.
            _remove_item_btn.Enabled = ListControl.CurrentCell != null;
            // Only an empty list gets creation here. With rows present, ShowCurrentItem and
            // OnListControlSelectedRowChanged turn it on for a chosen row.
            _create_item_btn.Enabled = _table.Rows.Count == 0;

            // Save, cancel and the editor are locked because this is the browse state. Merge waits
            // for OnListControlSelectedRowChanged to see several selected rows.
            _edit_item_btn.Enabled =
            _save_item_btn.Enabled =
            _cancel_item_btn.Enabled =
            _edit_item_editor.Enabled =
            _merge_items_btn.Enabled = false;
        }

        /// <summary>
        /// Loads the first selected row into the editor with a fresh context and sets create and
        /// edit from that row's archive flag, leaving the editor, save, cancel and merge off. With
        /// no current row, or a current row that isn't selected, nothing changes.
        /// </summary>
        void ShowCurrentItem()
        {
            if (ListControl.CurrentRow == null)
                return;

            DataGridViewRow selectedItem = ListControl.SelectedRows.Count > 0 ? ListControl.SelectedRows[0] : null;
            if (selectedItem != null)
            {
                // Appending an empty string turns a null cell into an empty name instead of
                // throwing.
                _edit_item_editor.DisplayItem(CreateEFcBioModel(), selectedItem.Cells[0].Value + "");
                // Archived rows can't be edited or used to start creation. A row with the flag
                // true turns both buttons off, and a row whose flag is false or empty turns them
                // on.
                _create_item_btn.Enabled =
                _edit_item_btn.Enabled = !Equals(selectedItem.Cells[_arch_col_inx].Value, true);    // Признак "Архивная запись"

                _edit_item_editor.Enabled = 
                _save_item_btn.Enabled =
                _cancel_item_btn.Enabled =
                _edit_item_editor.Enabled =
                _merge_items_btn.Enabled = false;
            }
        }

        /// <summary>
        /// -1 means "reload the remembered list". Setting SelectedIndex refreshes the grid only
        /// when the index actually changes, so the same list is reloaded directly.
        /// </summary>
        private void SetDbEntitiyIndex(int index = -1)
        {
            // Without an argument the remembered list is reloaded. After a delete in list 4,
            // _last_entity_index is 4 and list 4 is shown again.
            if (index == -1)
                index = _last_entity_index;
            if (_entities_combo.SelectedIndex == index)
                OnEntityComboDataChanged(this, EventArgs.Empty);
            // When the index differs, this assignment is what triggers the reload through the
            // combo. The fallback to the first list applies only if the remembered index were -1.
            _entities_combo.SelectedIndex = index == -1 ? 0 : index;
        }

        /// <summary>
        /// The table the fill delegates write into. It is the same object bound to _bindingSource.
        /// </summary>
        DataTable GetDefItemEditorContent() => _table;

        void SetDefItemEditorContent(DataTable dataTable) => _table = dataTable;

        /// <summary>
        /// Makes the selected list current: swaps in its editor, remembers its index for later
        /// reloads, refills the shared table and refreshes the editor and buttons for the row the
        /// grid lands on. A selection that is not a DbListDescription, such as no selection, is
        /// ignored.
        /// </summary>
        void OnEntityComboDataChanged(object src, EventArgs args)
        {
            DbListDescription newDescription = _entities_combo.SelectedItem as DbListDescription;
            if (newDescription == null)
                return;
            // Later create, edit, save and show calls go to this list's editor.
            _edit_item_editor = newDescription.ItemEditor;
            // Stored in the static field so that SetDbEntitiyIndex() can reload this list.
            _last_entity_index = _entities_combo.SelectedIndex;
            DataTable def_table = GetDefItemEditorContent();
            // Unbound while the table is refilled, the grid reads the new rows when bound again.
            ListControl.DataSource = null;
            // Rows go first because the fill delegate clears and rebuilds the columns next.
            def_table.Clear();
            // A new context for each reload reads the database as it is now, including what a
            // save, delete or merge just wrote through other contexts.
            newDescription.FillListItemsTable(CreateEFcBioModel(), def_table);
            ListControl.DataSource = _bindingSource;
            // Rebinding regenerates the grid's columns, so the id column is hidden again.
            ListControl.Columns[(int)SharedTableDef.Id].Visible = false;
            // ShowCurrentItem sets create and edit from the archive flag first, and the recompute
            // that follows only narrows edit further, so this order matters.
            ShowCurrentItem();
            OnListControlSelectedRowChanged(this, new EventArgs());
        }

        /// <summary>
        /// Enters create mode: the editor is cleared and unlocked, the grid is disabled, and only
        /// save and cancel stay available until one of them ends the mode.
        /// </summary>
        void OnItemCreationHandler(Object source, EventArgs args)
        {
            _edit_item_editor.PrepareNewItem();
            _edit_item_editor.Enabled = true;

            ListControl.Enabled = false;

            _create_item_btn.Enabled =
            _edit_item_btn.Enabled =
            _remove_item_btn.Enabled =
            _merge_items_btn.Enabled = false;
            _save_item_btn.Enabled =
            _cancel_item_btn.Enabled = true;
        }

        /// <summary>
        /// Enters edit mode on the first selected row. It reads SelectedRows[0] and relies on the
        /// edit button being enabled only after a row was selected.
        /// </summary>
        void OnItemEditingHandler(Object source, EventArgs args)
        {
            // Reloads the row with a fresh context, so editing starts from the stored values
            // rather than from what the editor showed before.
            _edit_item_editor.DisplayItem(CreateEFcBioModel(), ListControl.SelectedRows[0].Cells[0].Value + "");

            _edit_item_editor.Enabled = true;

            ListControl.Enabled = false;

            _create_item_btn.Enabled =
            _edit_item_btn.Enabled =
            _remove_item_btn.Enabled =
            _merge_items_btn.Enabled = false;
            _save_item_btn.Enabled =
            _cancel_item_btn.Enabled = true;
        }

        /// <summary>
        /// Saves through the current editor with a new context. Success reloads the remembered list
        /// so the grid shows the saved entry, and failure only shows an error message.
        /// </summary>
        void OnItemSavingHandler(Object source, EventArgs args)
        {
            if (_edit_item_editor.SaveItem(CreateEFcBioModel()))
                SetDbEntitiyIndex();
            else
                MessageBox.Show("Изменения не внесены", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Unlocked after the reload because its fill rebuilt every column as read-only. On
            // failure the table wasn't refilled, and this unlocking repeats earlier state.
            _table.Columns[(int)SharedTableDef.Arch].ReadOnly = false;
            _table.Columns[(int)SharedTableDef.IsDefault].ReadOnly = false;
            _table.Columns[(int)SharedTableDef.Description].ReadOnly = false;

            // Back to the browse state. SetButtonStates runs last, so its values override
            // ShowCurrentItem's: after a save edit stays off, and create is on only for an empty
            // list, until the selection changes.
            _edit_item_editor.Enabled = false;
            ListControl.Enabled = true;
            ShowCurrentItem();
            SetButtonStates();
        }
        
        /// <summary>
        /// Deletes the first selected row's entry after up to two confirmations, then reloads the
        /// list and moves the cursor to its last data row. The first question depends on the list,
        /// which is recognized by comparing its DeleteItem delegate with each Delete* method.
        /// Answering No to either question leaves the database untouched.
        /// </summary>
        void OnItemRemovingHandler(Object source, EventArgs args)
        {
            DataGridViewRow selectedRow = ListControl.SelectedRows.Count > 0 ? ListControl.SelectedRows[0] : null;
            if (selectedRow != null)
            {
                String itemName = selectedRow.Cells[0].Value + "";
                // The refill below takes the grid's rows, this one's cells with them.
                bool archived = Equals(selectedRow.Cells[_arch_col_inx].Value, true);
                // The description at the combo's index, the same object SelectedItem gives.
                var currItem = _entities_combo.Items[_entities_combo.SelectedIndex] as DbListDescription;
                DialogResult dlgResult;
                // Delegates built from the same static method compare equal, so each branch
                // matches exactly one list.
                if (currItem.DeleteItem == DeleteProfessionItem)
                {
                    dlgResult = MessageBox.Show("Удалить должность и связанные с ней сведения?", "Удалить должность",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteOrganizationItem)
                {
                    dlgResult = MessageBox.Show("Удалить учреждение и связанные с ним сведения?", "Удалить учреждение",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteTesttypeItem)
                {
                    dlgResult = MessageBox.Show("Удалить тип обследования и связанные с ним сведения?", "Удалить тип обследования",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteMeasureSystemItem)
                {
                    dlgResult = MessageBox.Show("Удалить измерительную шкалу и связанные с ней сведения?", "Удалить измерительную шкалу",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteAmbulatoryAidItem)
                {
                     dlgResult = MessageBox.Show("Удалить вид ходунков и связанные с ним сведения?", "Удалить вид ходунков",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteAssistiveDeviceItem)
                {
                    dlgResult = MessageBox.Show("Удалить ассистирующее устройство и связанные с ним сведения?", "Удалить ассистирующее устройство",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteCaptureViewItem)
                {
                    dlgResult = MessageBox.Show("Удалить проекцию и связанные с ней сведения?", "Удалить проекцию",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteViewItem)
                {
                    dlgResult = MessageBox.Show("Удалить вид проекции и связанные с ней сведения?", "Удалить вид проекции",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeletePlansDefItem)
                {
                    dlgResult = MessageBox.Show("Удалить план и связанные с ним сведения?", "Удалить план",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteVariablesDefItem)
                {
                    dlgResult = MessageBox.Show("Удалить переменную и связанные с ней сведения?", "Удалить переменную",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteGraphsDefItem)
                {
                    dlgResult = MessageBox.Show("Удалить диаграмму и связанные с ней сведения?", "Удалить диаграмму",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteMarkersDefItem)
                {
                    dlgResult = MessageBox.Show("Удалить метку и связанные с ней сведения?", "Удалить метку",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteSegmentsDefItem)
                {
                    dlgResult = MessageBox.Show("Удалить сегментирование по времени и связанные с ним сведения?", "Удалить сегментирование",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }
                else
                if (currItem.DeleteItem == DeleteDynMeasuresDefItem)
                {
                    dlgResult = MessageBox.Show("Удалить динамическое измерение и связанные с ним сведения?", "Удалить динам. измерение",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.No)
                        return;
                }

                // Also returns without deleting when the selected row is the grid's last row, so
                // that row is never passed to the delete delegate.
                if (currItem == null || currItem.DeleteItem == null || selectedRow == selectedRow.DataGridView.Rows[selectedRow.DataGridView.RowCount - 1])
                    return;

                // The delete and the SaveChanges below both use this one context, so whatever the
                // delete delegate leaves tracked on it is written together.
                EFcBioModel dbContext = CreateEFcBioModel();

                var delete_doc = $"Запись \"{itemName}\" подлежит удалению. Продолжить операцию?";
                // The general confirmation quotes the entry name, so a user deleting X sees X in
                // the question.
                dlgResult = MessageBox.Show(delete_doc, "Подтверждение",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dlgResult == DialogResult.No)
                    return;
                currItem.DeleteItem(dbContext, itemName);

                // Unhooked before the save and reload, so the binding source's current-item
                // changes during the refill and the cursor move don't run the button recompute
                // partway through.
                _bindingSource.CurrentItemChanged -= OnListControlSelectedRowChanged;
                // Saving before the reload makes the refill read the list without the removed
                // entry.
                dbContext.SaveChanges();
                // Reloads the list that was current, which is the one the entry was deleted from.
                SetDbEntitiyIndex();
                // The refill replaces the rows, so the cursor goes to the last row of the new ones,
                // before the new-entry row (going there would start a new entry).
                if (ListControl.RowCount > 1)
                    ListControl.CurrentCell = ListControl.Rows[ListControl.RowCount - 2].Cells[(int)SharedTableDef.Name];
                // Shows the entry under the new cursor, then resets to the browse state before the
                // archive-based override below.
                ShowCurrentItem();
                SetButtonStates();
                // The removed row's archive flag decides the final create and edit states:
                // deleting an archived row leaves both off, and deleting any other row turns both
                // on.
                _create_item_btn.Enabled =
                _edit_item_btn.Enabled = !archived;
                // Hooked up again only after the buttons are final.
                _bindingSource.CurrentItemChanged += OnListControlSelectedRowChanged;
            }
        }
        
        /// <summary>
        /// Leaves create or edit mode without saving. ShowCurrentItem then redisplays the current
        /// row's stored entry in the editor.
        /// </summary>
        void OnItemEditorCancelHandler(Object source, EventArgs args)
        {
            // Unlocks the same columns as after a save, including when a list change rebuilt them
            // read-only.
            _table.Columns[(int)SharedTableDef.Arch].ReadOnly = false;
            _table.Columns[(int)SharedTableDef.IsDefault].ReadOnly = false;

            _table.Columns[(int)SharedTableDef.Description].ReadOnly = false;

            _edit_item_editor.Enabled = false;
            ListControl.Enabled = true;
            ShowCurrentItem();
            SetButtonStates();
        }        
        
        /// <summary>
        /// Shows the selected entry, as a list change does. Ignores selection changes that leave
        /// nothing selected, such as while the grid is being refilled.
        /// </summary>
        void OnListControlSelectionChanged(Object source, EventArgs args)
        {
            if (ListControl.SelectedRows.Count == 0)
                return;
            // Shown first, because the recompute that follows keeps edit on only where
            // ShowCurrentItem turned it on.
            ShowCurrentItem();
            OnListControlSelectedRowChanged(ListControl, new EventArgs());
        }

        /// <summary>
        /// Recomputes the button states for the selected row. Merge depends on the list having an
        /// editor, and edit stays enabled only when readonly_name ends false. The combo index is
        /// cast to DefinitionTypes, so the list order must match the enum.
        /// </summary>
        void OnListControlSelectedRowChanged(Object source, EventArgs args)
        {

            // Starts read-only. Only a non-default record found in the database with a name
            // outside the three reserved ones sets it false, which lets edit stay on.
            bool readonly_name = true;
            bool default_entity = false;
            var currItem = _entities_combo.SelectedItem as DbListDescription;
            if (currItem == null)
                return;

            // Merge needs at least two selected rows with removal enabled. Three selected rows
            // with removal on enable it, and a single row never does.
            if (currItem.ItemEditor != null)
                _merge_items_btn.Enabled =  ListControl.SelectedRows.Count > 1 && _remove_item_btn.Enabled;
            else
                _merge_items_btn.Enabled = false;

            // With nothing selected, only the merge state is updated.
            if (ListControl.SelectedRows.Count < 1)
                return;

            var item = ListControl.SelectedRows[0];
            // The new-entry row allows only creation, since its cells hold no stored entry to
            // remove or edit.
            if (item.IsNewRow)
            {
                _remove_item_btn.Enabled = false;
                _edit_item_btn.Enabled = false;
                _create_item_btn.Enabled = true;
                _edit_item_editor.Enabled = false;
                return;
            }

            // The same null-safe name key used by the other handlers.
            string selected_name = item.Cells[0].Value + "";

            string record_name;
            // The combo index picks the kind from _def_types, so the combo's items and _def_types
            // must be in the same order.
            switch (_def_types[_entities_combo.SelectedIndex])
            {
                case DefinitionTypes.Professions:
                    // A fresh context looks up the name, and Any and First each run their own
                    // query.
                    var profession_query = CreateEFcBioModel().Professions.Where(rec => rec.ProfessionId == selected_name);
                    // The cast works because the fill code always stores a boolean in the default
                    // column.
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    // Default entries keep readonly_name true, so the edit button ends off for
                    // them.
                    if (default_entity)
                        readonly_name = true;
                    else if (profession_query.Any())
                    {
                        record_name = (profession_query.First() as Profession).ProfessionId;

                        // A found non-default entry allows creation even when ShowCurrentItem
                        // turned creation off for an archived row.
                        _create_item_btn.Enabled = true;

                        // Reserved names also block editing: DefaultRecordName, InvalidRecordName
                        // or LegacyRecordName of tbl_Professions leave readonly_name true.
                        readonly_name = record_name == tbl_Professions.DefaultRecordName ||
                                        record_name == tbl_Professions.InvalidRecordName ||
                                        record_name == tbl_Professions.LegacyRecordName;
                    }
                    break;

                // The same rule as professions, using this list's set and the reserved names from
                // its own table type. The cases down to views follow it unchanged.
                case DefinitionTypes.Organizations:
                    var organization_query = CreateEFcBioModel().Organizations.Where(rec => rec.OrganizationId == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (organization_query.Any())
                    {
                        record_name = (organization_query.First() as Organization).OrganizationId;

                        _create_item_btn.Enabled = true;
                        readonly_name = record_name == tbl_Organizations.DefaultRecordName ||
                                         record_name == tbl_Organizations.InvalidRecordName ||
                                         record_name == tbl_Organizations.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Testtypes:
                    var tesetype_query = CreateEFcBioModel().TestTypes.Where(rec => rec.TestTypeName == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (tesetype_query.Any())
                    {
                        record_name = (tesetype_query.First() as TestType).TestTypeName;

                        _create_item_btn.Enabled = true;
                        readonly_name = record_name == tbl_Testtypes.DefaultRecordName ||
                                         record_name == tbl_Testtypes.InvalidRecordName ||
                                         record_name == tbl_Testtypes.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.MeasureSystems:
                    var measuresystem_query = CreateEFcBioModel().MeasureSystems.Where(rec => rec.Name == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (measuresystem_query.Any())
                    {
                        record_name = (measuresystem_query.First() as MeasureSystem).Name;

                        _create_item_btn.Enabled = true;
                        readonly_name = record_name == tbl_MeasureSystems.DefaultRecordName ||
                                         record_name == tbl_MeasureSystems.InvalidRecordName ||
                                         record_name == tbl_MeasureSystems.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.AmbulatoryAids:
                    var ambulatoryaids_query = CreateEFcBioModel().AmbulatoryAids.Where(rec => rec.Name == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (ambulatoryaids_query.Any())
                    {
                        record_name = (ambulatoryaids_query.First() as AmbulatoryAid).Name;

                        _create_item_btn.Enabled = true;
                        readonly_name = record_name == tbl_AmbulatoryAids.DefaultRecordName ||
                                         record_name == tbl_AmbulatoryAids.InvalidRecordName ||
                                         record_name == tbl_AmbulatoryAids.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.AssistiveDevices:
                    var assistivedevices_query = CreateEFcBioModel().AssistiveDevices.Where(rec => rec.Name == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (assistivedevices_query.Any())
                    {
                        record_name = (assistivedevices_query.First() as AssistiveDevice).Name;

                        _create_item_btn.Enabled = true;
                       readonly_name = record_name == tbl_AssistiveDevices.DefaultRecordName ||
                                        record_name == tbl_AssistiveDevices.InvalidRecordName ||
                                        record_name == tbl_AssistiveDevices.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Categories:
                    var categories_query = CreateEFcBioModel().SubjectCategories.Where(rec => rec.CategoryName == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (categories_query.Any())
                    {
                        record_name = (categories_query.First() as SubjectCategory).CategoryName;

                        _create_item_btn.Enabled = true;
                        readonly_name = record_name == tbl_Categories.DefaultRecordName ||
                                         record_name == tbl_Categories.InvalidRecordName ||
                                         record_name == tbl_Categories.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.CaptureViews:
                    var captureviews_query = CreateEFcBioModel().CaptureViews.Where(rec => rec.Name == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (captureviews_query.Any())
                    {
                        record_name = (captureviews_query.First() as CaptureView).Name;

                        _create_item_btn.Enabled = true;
                         readonly_name = record_name == tbl_CaptureViews.DefaultRecordName ||
                                       record_name == tbl_CaptureViews.InvalidRecordName ||
                                       record_name == tbl_CaptureViews.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Views:
                    var views_query = CreateEFcBioModel().Views.Where(rec => rec.Name == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (views_query.Any())
                    {
                        record_name = (views_query.First() as View).Name;

                        _create_item_btn.Enabled = true;
                         readonly_name = record_name == tbl_Views.DefaultRecordName ||
                                         record_name == tbl_Views.InvalidRecordName ||
                                         record_name == tbl_Views.LegacyRecordName;
                    }
                    break;


                // For the six shared-definition kinds, every path ends with edit off. A found
                // non-default entry turns edit off directly, and the other paths leave
                // readonly_name true.
                case DefinitionTypes.Plans:
                    var plans_query = CreateEFcBioModel().SharedDefinitions.Where(rec => rec.DefType == DefinitionTypes.Plans && rec.Filename == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (plans_query.Any())
                    {
                        record_name = (plans_query.First() as SharedDefinition).Filename;

                        _create_item_btn.Enabled = true;
                        // Once edit is off here, the reserved-name test below can't turn it back
                        // on, because the final step only ANDs.
                        _edit_item_btn.Enabled = false;
                         readonly_name = record_name == tbl_CustomPlans.DefaultRecordName ||
                                         record_name == tbl_CustomPlans.InvalidRecordName ||
                                         record_name == tbl_CustomPlans.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Variables:
                    var variables_query = CreateEFcBioModel().SharedDefinitions.Where(rec => rec.DefType == DefinitionTypes.Variables && rec.Filename == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (variables_query.Any())
                    {
                        record_name = (variables_query.First() as SharedDefinition).Filename;

                        _create_item_btn.Enabled = true;
                        _edit_item_btn.Enabled = false;
                        readonly_name = record_name == tbl_CustomVariables.DefaultRecordName ||
                                         record_name == tbl_CustomVariables.InvalidRecordName ||
                                         record_name == tbl_CustomVariables.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Graphs:
                    var graphs_query = CreateEFcBioModel().SharedDefinitions.Where(rec => rec.DefType == DefinitionTypes.Graphs && rec.Filename == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (graphs_query.Any())
                    {
                        record_name = (graphs_query.First() as SharedDefinition).Filename;

                        _create_item_btn.Enabled = true;
                        _edit_item_btn.Enabled = false;
                        readonly_name = record_name == tbl_CustomGraphs.DefaultRecordName ||
                                         record_name == tbl_CustomGraphs.InvalidRecordName ||
                                         record_name == tbl_CustomGraphs.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Markers:
                    var markers_query = CreateEFcBioModel().SharedDefinitions.Where(rec => rec.DefType == DefinitionTypes.Markers && rec.Filename == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (markers_query.Any())
                    {
                        record_name = (markers_query.First() as SharedDefinition).Filename;

                        _create_item_btn.Enabled = true;
                        _edit_item_btn.Enabled = false;
                        readonly_name = record_name == tbl_CustomMarkers.DefaultRecordName ||
                                         record_name == tbl_CustomMarkers.InvalidRecordName ||
                                         record_name == tbl_CustomMarkers.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.Segments:
                    var segments_query = CreateEFcBioModel().SharedDefinitions.Where(rec => rec.DefType == DefinitionTypes.Segments && rec.Filename == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (segments_query.Any())
                    {
                        record_name = (segments_query.First() as SharedDefinition).Filename;

                        _create_item_btn.Enabled = true;
                        _edit_item_btn.Enabled = false;
                        readonly_name = record_name == tbl_CustomSegments.DefaultRecordName ||
                                         record_name == tbl_CustomSegments.InvalidRecordName ||
                                         record_name == tbl_CustomSegments.LegacyRecordName;
                    }
                    break;

                case DefinitionTypes.DynMeasures:
                    var averages_query = CreateEFcBioModel().SharedDefinitions.Where(rec => rec.DefType == DefinitionTypes.DynMeasures && rec.Filename == selected_name);
                    default_entity = (Boolean)item.Cells[(int)SharedTableDef.IsDefault].Value == true;
                    if (default_entity)
                        readonly_name = true;
                    else if (averages_query.Any())
                    {
                        record_name = (averages_query.First() as SharedDefinition).Filename;

                        _create_item_btn.Enabled = true;
                        _edit_item_btn.Enabled = false;
                        readonly_name = record_name == tbl_CustomAverages.DefaultRecordName ||
                                         record_name == tbl_CustomAverages.InvalidRecordName ||
                                         record_name == tbl_CustomAverages.LegacyRecordName;
                    }
                    break;


                // An unknown kind leaves readonly_name true, so edit ends off.
                default:
                    break;

            }

            // The final edit state is the AND of the state set above and of a name that is not read-only.
            _edit_item_btn.Enabled &= !readonly_name;
        }

        /// <summary>
        /// Merges the selected entries into one target, which is the first selected row's name or a
        /// new name entered in DBListElementName when the user answers Yes. The list's merge
        /// delegate runs on its own context and saves. The remembered list is then reloaded and the
        /// buttons recomputed while the binding-source hook is detached.
        /// </summary>
        private void OnItemMergeHandler(Object source, EventArgs args)
        {
            var currItem = _entities_combo.Items[_entities_combo.SelectedIndex] as DbListDescription;
            // Categories and every list from views onward have no merge delegate. The merge
            // button's enabling rule doesn't look at MergeItems, so this guard is what stops them.
            if (currItem.MergeItems == null)
                return;


            // Names are taken from every selected row in the order SelectedRows lists them. With
            // rows A, B and C and No answered, the target is the first listed name, and that
            // entry's own records are pointed at itself.
            List<string> mergeItems = new List<string>();
            foreach (DataGridViewRow item in ListControl.SelectedRows)
                mergeItems.Add(item.Cells[0].Value + "");
            string targetName = mergeItems.FirstOrDefault();

            var dlgCreateNewList = MessageBox.Show("Создать новую должность?", "Вопрос!",
             MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgCreateNewList == DialogResult.Yes)
            {
                // The dialog is disposed when the using block ends. Closing it without OK shows an
                // error and ends the merge.
                using (DBListElementName newProf = new DBListElementName(""))
                if (newProf.ShowDialog() == DialogResult.OK)
                {
                    string newListElem = newProf.DBElementName;                                                 // Новый элемент
                    // Refuses a name already in the list, so a merge into a new name never lands
                    // on an existing entry through the find-or-add lookup. Lists without an
                    // existence check skip this.
                    if (currItem.IsItemAlrExists != null && currItem.IsItemAlrExists(CreateEFcBioModel(), newListElem))
                    {
                        MessageBox.Show($"Запись \"{newListElem}\" уже существует.", "Ошибка!");
                        return;
                    }

                    targetName = newListElem;
                }
                else
                {
                    MessageBox.Show("Запись не должна быть пустой.", "Ошибка!");
                    return;
                }
            }

            // Runs on a context of its own, which the merge delegate saves before returning.
            currItem.MergeItems(CreateEFcBioModel(), targetName, mergeItems);

            // Unhooked so the reload's current-item changes don't recompute the buttons partway
            // through.
            _bindingSource.CurrentItemChanged -= OnListControlSelectedRowChanged;

            // Reload, show and reset come first, then an explicit recompute so merge and edit
            // reflect the reloaded selection rather than the browse defaults.
            SetDbEntitiyIndex();
            ShowCurrentItem();
            SetButtonStates();
            OnListControlSelectedRowChanged(this, new EventArgs());
            // Hooked up again once the states are final.
            _bindingSource.CurrentItemChanged += OnListControlSelectedRowChanged;
        }

        /// <summary>
        /// Releases the designer's component container when disposing, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
