/*
 * Editor behind the reference-list form's item panel. It shows one entry's name and description in
 * two text boxes and writes them back through the model. Entries are found by comparing the Id
 * column of the table the list description fills with the name. Saving refuses an empty or already
 * used name. Kinds not keyed by their name are renamed in place. Name-keyed kinds are added under
 * the new name, their references are moved (patients for categories, the list's merge callback
 * otherwise), and the old entry is deleted. _shown_name tracks which entry the boxes edit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin.DB.Forms
{
    /// <summary>
    /// Edits the name and description of one entry of a reference list, in the form's editor
    /// panel: a new entry is added, a changed name renames the entry.
    /// </summary>
    public class DbListItemEditor : DBListsManagerForm.IItemEditor
    {
        readonly DefinitionTypes _kind;
        readonly DBListsManagerForm.DbListDescription _list;
        readonly Panel _panel;
        readonly TextBox _name_box;
        readonly TextBox _description_box;
        // Name of the entry shown, null while a new entry is prepared.
        string _shown_name;

        public DbListItemEditor(DefinitionTypes kind, DBListsManagerForm.DbListDescription list, Panel panel, TextBox nameBox, TextBox descriptionBox)
        {
            _kind = kind;
            _list = list;
            _panel = panel;
            _name_box = nameBox;
            _description_box = descriptionBox;
        }

        /// <summary>
        /// Location, size and enabled state are those of the shared panel, so the form places the
        /// panel through the editor.
        /// </summary>
        public System.Drawing.Point Location { get => _panel.Location; set => _panel.Location = value; }
        public System.Drawing.Size Size { get => _panel.Size; set => _panel.Size = value; }
        public Boolean Enabled { get => _panel.Enabled; set => _panel.Enabled = value; }

        /// <summary>
        /// Builds a fresh table on every call, so each lookup sees the list's current contents
        /// through the given context.
        /// </summary>
        DataRow[] Rows(EFcBioModel dbContext)
        {
            var table = new DataTable();
            _list.FillListItemsTable(dbContext, table);
            return table.Rows.Cast<DataRow>().ToArray();
        }

        public void DisplayItem(EFcBioModel dbContext, String itemName)
        {
            // A name missing from the list leaves _shown_name null, so a later save adds it as a
            // new entry.
            DataRow row = Rows(dbContext).FirstOrDefault(r => r[(int)SharedTableDef.Id] as string == itemName);
            _shown_name = row == null ? null : itemName;
            _name_box.Text = itemName;
            // A missing row or a non-string description shows an empty box.
            _description_box.Text = row?[(int)SharedTableDef.Description] as string ?? "";
        }

        public void PrepareNewItem(string defaultName = default)
        {
            // Clearing the shown name makes the next save add rather than rename.
            _shown_name = null;
            _name_box.Text = defaultName ?? "";
            _description_box.Text = "";
        }

        public Boolean SaveItem(EFcBioModel dbContext)
        {
            // Only surrounding blanks are trimmed from the name; the description is kept as typed.
            string name = _name_box.Text.Trim();
            string description = _description_box.Text;
            if (name.Length == 0)
                return false;
            // Keeping the shown entry's own name is allowed; any other name already in the list
            // refuses the save.
            if (name != _shown_name && Rows(dbContext).Any(r => r[(int)SharedTableDef.Id] as string == name))
                return false;
            // A new entry skips SetNameAndDescription through the short-circuit and is added
            // directly; a false result means a name-keyed rename that needs a new entry.
            if (_shown_name == null || !SetNameAndDescription(dbContext, _shown_name, name, description))
            {
                // Entries keyed by their name are renamed as a new entry that takes over the old
                // one's references.
                Add(dbContext, name, description);
                // Saved before the references move, so the new entry exists when patients or
                // merged items point at it.
                dbContext.SaveChanges();
                if (_shown_name != null)
                {
                    // Each patient whose category has the old name is given the new category,
                    // found by its name.
                    if (_kind == DefinitionTypes.Categories)
                        foreach (Patient patient in dbContext.Patients.Where(p => p.SubjectCategory.CategoryName == _shown_name).ToList())
                            patient.SubjectCategory = dbContext.SubjectCategories.Find(name);
                    else
                        _list.MergeItems?.Invoke(dbContext, name, new List<string> { _shown_name });
                    // References are saved before the old entry is deleted.
                    dbContext.SaveChanges();
                    _list.DeleteItem(dbContext, _shown_name);
                }
            }
            dbContext.SaveChanges();
            // From here on the boxes edit the saved entry, so saving again with the same name only
            // updates its description.
            _shown_name = name;
            return true;
        }

        void Add(EFcBioModel dbContext, string name, string description)
        {
            // Each kind goes to its own set. Any kind not listed is a shared definition of that
            // kind, whose name is kept in Filename and whose content starts empty.
            switch (_kind)
            {
                case DefinitionTypes.Professions: dbContext.Professions.Add(new Profession(name) { Description = description }); break;
                case DefinitionTypes.Organizations: dbContext.Organizations.Add(new Organization(name) { Description = description }); break;
                case DefinitionTypes.Testtypes: dbContext.TestTypes.Add(new TestType(name, description)); break;
                case DefinitionTypes.MeasureSystems: dbContext.MeasureSystems.Add(new MeasureSystem(name, null, description)); break;
                case DefinitionTypes.AmbulatoryAids: dbContext.AmbulatoryAids.Add(new AmbulatoryAid(name, null, description)); break;
                case DefinitionTypes.AssistiveDevices: dbContext.AssistiveDevices.Add(new AssistiveDevice(name, null, description)); break;
                case DefinitionTypes.Categories: dbContext.SubjectCategories.Add(new SubjectCategory(name, description: description)); break;
                // Capture views and views also start with empty definition bytes.
                case DefinitionTypes.CaptureViews: dbContext.CaptureViews.Add(new CaptureView(name, new byte[0]) { Description = description }); break;
                case DefinitionTypes.Views: dbContext.Views.Add(new View(name, new byte[0]) { Description = description }); break;
                default: dbContext.SharedDefinitions.Add(new SharedDefinition(_kind, new byte[0]) { Filename = name, Description = description }); break;
            }
        }

        // Renames entries with a numeric key in place; entries keyed by their name only take a
        // new description. Returns false when the name-keyed entry has to be replaced.
        bool SetNameAndDescription(EFcBioModel dbContext, string oldName, string name, string description)
        {
            // Returns true for kinds keyed by number, and for name-keyed kinds whose name is
            // unchanged. For example, a profession renamed from A to B gives false, so SaveItem
            // adds B, moves the references from A and deletes A.
            bool keyedByName = false;
            switch (_kind)
            {
                case DefinitionTypes.Professions:
                    keyedByName = true;
                    // Find looks up by key, which is the name here, so only the description
                    // changes.
                    if (name == oldName) dbContext.Professions.Find(oldName).Description = description;
                    break;
                case DefinitionTypes.Organizations:
                    keyedByName = true;
                    if (name == oldName) dbContext.Organizations.Find(oldName).Description = description;
                    break;
                case DefinitionTypes.Testtypes:
                    keyedByName = true;
                    if (name == oldName) dbContext.TestTypes.Find(oldName).Description = description;
                    break;
                case DefinitionTypes.Categories:
                    keyedByName = true;
                    if (name == oldName) dbContext.SubjectCategories.Find(oldName).Description = description;
                    break;
                case DefinitionTypes.MeasureSystems:
                    // The old name must exist, since First throws when no entry matches.
                    MeasureSystem measureSystem = dbContext.MeasureSystems.First(m => m.Name == oldName);
                    measureSystem.Name = name; measureSystem.Description = description;
                    break;
                case DefinitionTypes.AmbulatoryAids:
                    AmbulatoryAid aid = dbContext.AmbulatoryAids.First(a => a.Name == oldName);
                    aid.Name = name; aid.Description = description;
                    break;
                case DefinitionTypes.AssistiveDevices:
                    AssistiveDevice device = dbContext.AssistiveDevices.First(d => d.Name == oldName);
                    device.Name = name; device.Description = description;
                    break;
                case DefinitionTypes.CaptureViews:
                    CaptureView captureView = dbContext.CaptureViews.First(c => c.Name == oldName);
                    captureView.Name = name; captureView.Description = description;
                    break;
                case DefinitionTypes.Views:
                    View view = dbContext.Views.First(v => v.Name == oldName);
                    view.Name = name; view.Description = description;
                    break;
                default:
                    // Shared definitions are matched on kind and Filename together.
                    SharedDefinition definition = dbContext.SharedDefinitions.First(d => d.DefType == _kind && d.Filename == oldName);
                    definition.Filename = name; definition.Description = description;
                    break;
            }
            return !keyedByName || name == oldName;
        }
    }
}
