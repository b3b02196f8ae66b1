using Ralralin.DocClasses;

namespace Ralralin.Document_Forms.VarDefForms
{
    /// <summary>An item of a document shown in a list by its name.</summary>
    public class itemWithAName
    {
        public itemWithAName(CDocument document, string name)
        {
            Document = document;
            Name = name;
        }

        public CDocument Document { get; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
