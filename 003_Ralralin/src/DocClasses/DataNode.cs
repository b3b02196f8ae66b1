using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.DocClasses
{
	/// <summary>
	/// A node of the document's data tree (IDocument.dataRoot): a list of variables with named children, which are
	/// nodes or stored values. Names are matched without case; a path joins names with '/'.
	/// </summary>
	public class DataNode : CVarArray
	{
		readonly Dictionary<string, object> children = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public DataNode(IDocument doc) : base(doc) { }

		/// <summary>The child at the path, null when a name on the way is missing.</summary>
		public object GetChild(string path)
		{
			object current = this;
			foreach (string name in path.Split('/'))
			{
				if (!(current is DataNode node) || !node.children.TryGetValue(name, out current))
					return null;
			}
			return current;
		}

		/// <summary>The child node at the path; false when there is none.</summary>
		public bool GetChildArray(out CVarArray array, string path)
		{
			array = GetChild(path) as CVarArray;
			return array != null;
		}

		/// <summary>The child at the path, else the first child whose type has that name.</summary>
		public object GetChildOfType(string name)
		{
			object child = GetChild(name);
			if (child != null)
				return child;
			foreach (object value in children.Values)
				if (value != null && string.Equals(value.GetType().Name, name, StringComparison.OrdinalIgnoreCase))
					return value;
			return null;
		}

		/// <summary>The value stored under the name; when there is none (or of another type), preset is stored and returned.</summary>
		public T GetChildPreset<T>(string name, T preset)
		{
			if (children.TryGetValue(name, out object value) && value is T stored)
				return stored;
			children[name] = preset;
			return preset;
		}

		/// <summary>Stores value under the name, replacing what was there.</summary>
		public void SetChild(string name, object value)
		{
			children[name] = value;
		}

		/// <summary>What read makes of the XML text kept at the path, or the default when none is kept.</summary>
		public T GetXmlChild<T>(string path, Func<XmlReader, T> read)
		{
			if (!(GetChild(path) is string xml))
				return default(T);
			using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(xml)))
			{
				reader.MoveToContent();
				return read(reader);
			}
		}

		/// <summary>Keeps what write writes, as XML text, under the name in the node at the path.</summary>
		public void SetXmlChild(string path, string name, Action<XmlWriter> write)
		{
			var text = new System.IO.StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
				write(writer);
			NewChild(path).SetChild(name, text.ToString());
		}

		/// <summary>The child nodes, in the order they were made.</summary>
		public List<DataNode> ChildNodes => children.Values.OfType<DataNode>().ToList();

		/// <summary>Names of the variables under the descendant nodes called name (theirs and their own descendants').</summary>
		public List<string> GetDescendantsListNames(string name)
		{
			var names = new List<string>();
			foreach (var child in children)
				if (child.Value is DataNode node)
					names.AddRange(string.Equals(child.Key, name, StringComparison.OrdinalIgnoreCase) ? node.AllNames() : node.GetDescendantsListNames(name));
			return names;
		}

		IEnumerable<string> AllNames() => this.Select(v => v.Name).Concat(ChildNodes.SelectMany(n => n.AllNames()));

		/// <summary>The child node at the path, made with the nodes missing on the way; an existing node is kept.</summary>
		public DataNode NewChild(string path)
		{
			DataNode node = this;
			foreach (string name in path.Split('/'))
			{
				if (!(node.children.TryGetValue(name, out object child) && child is DataNode next))
					node.children[name] = next = new DataNode(Document);
				node = next;
			}
			return node;
		}
	}
}
