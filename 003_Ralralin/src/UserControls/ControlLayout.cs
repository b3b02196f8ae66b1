using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Ralralin.CaptureUserControls;
using Ralralin.DocClasses.Graph_Classes;

namespace Ralralin.UserControls
{
    /// <summary>
    /// Container of a table layout cell with control
    /// </summary>
    public class ControlLayout
    {
        string m_xmlAttrib_name = null;

        List<(string, object)> m_xmlAttrib_AdditionalParameters = new List<(string, object)>();

        ControlKind m_xmlElem_Kind = ControlKind.Unknown;
        System.Windows.Forms.Control m_xmlElem_Control = null;
        /// <summary>
        /// (-1, -1) marks a position that has not been assigned; the loaders only replace it for
        /// image and graph kinds.
        /// </summary>
        TableLayoutPanelCellPosition m_xmlElem_CellPosition = new TableLayoutPanelCellPosition(-1, -1);
        int m_xmlElem_RowSpan = 1;
        int m_xmlElem_ColumnSpan = 1;

        int m_param1 = -1;
        object m_param = null;

        public const string XmlElem_ControlLayout = "ControlLayout";
        public const string XmlAttrib_Name = "Name";
        public const string XmlElem_CellPosition = "CellPosition";
        public const string XmlElem_ColumnSpan = "ColumnSpan";
        public const string XmlElem_RowSpan = "RowSpan";

        #region various constructors overloads
        public ControlLayout()
        {
            Control = null;
            CellPosition = new TableLayoutPanelCellPosition(-1, -1);
            RowSpan = ColumnSpan = 1;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cellPosition"></param>
        /// <param name="rowSpan"></param>
        /// <param name="columnSpan"></param>
        public ControlLayout(Control control, TableLayoutPanelCellPosition cellPosition, int rowSpan = 1, int columnSpan = 1)
        {
            Control = control;
            CellPosition = cellPosition;
            RowSpan = rowSpan;
            ColumnSpan = columnSpan;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="name"></param>
        /// <param name="cellPosition"></param>
        /// <param name="rowSpan"></param>
        /// <param name="columnSpan"></param>
        /// <param name="param1"></param>
        public ControlLayout(ControlKind kind, string name, TableLayoutPanelCellPosition cellPosition, int rowSpan = 1, int columnSpan = 1, int param1 = -1)
        {
            Kind = kind;
            Name = name;
            CellPosition = cellPosition;
            RowSpan = rowSpan;
            ColumnSpan = columnSpan;
            Param1 = param1;
        }
        /// <summary>
        /// additional constructor for ControlCaptureLeftParameter
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="name"></param>
        /// <param name="cellPosition"></param>
        /// <param name="cwe"></param>
        /// <param name="rowSpan"></param>
        /// <param name="columnSpan"></param>
        public ControlLayout(ControlKind kind, string name, TableLayoutPanelCellPosition cellPosition, CaptureWizardEventArgs cwe = null, int rowSpan = 1, int columnSpan = 1)
        {
            Kind = kind;
            Name = name;
            CellPosition = cellPosition;
            RowSpan = rowSpan;
            ColumnSpan = columnSpan;
            // The wizard arguments are stored as an additional parameter even when they are null.
            AddAdditionalParameter("ParametersConfiguration", cwe);
        }
        #endregion various constructors overloads

        public void AddAdditionalParameter(string name, object value)
        {
            m_xmlAttrib_AdditionalParameters.Add((name, value));
        }

        public void AddAdditionalParameters(List<(string, object)> additionalParameters)
        {
            m_xmlAttrib_AdditionalParameters.AddRange(additionalParameters);
        }

        #region auto property
        public ControlKind Kind
        {
            get { return m_xmlElem_Kind; }
            set { m_xmlElem_Kind = value; }
        }
        /// <summary>
        /// Variant control : it may contain Title string, a Cursors, a SelectOption or whatever other control and is used as a control host in IHOstableControl
        /// </summary>
        public Control Control
        {
            get { return m_xmlElem_Control; }
            set 
            {
                m_xmlElem_Control = value; 
                // A non-null control overwrites Name with the control's own name, so a name set
                // earlier is lost. Assigning null keeps the previous name.
                if (value != null)
                {
                    Name = Control.Name;
                }
                // A graph control is stamped with the current Kind, so Kind must be set before
                // Control for the type to be right.
                if (Control is CurvesUserControl) (Control as CurvesUserControl).Kind = m_xmlElem_Kind;
            }
        }
        public TableLayoutPanelCellPosition CellPosition
        {
            get { return m_xmlElem_CellPosition; }
            set { m_xmlElem_CellPosition = value; }
        }
        public int RowSpan
        {
            get { return m_xmlElem_RowSpan; }
            set { m_xmlElem_RowSpan = value; }
        }
        public int ColumnSpan
        {
            get { return m_xmlElem_ColumnSpan; }
            set { m_xmlElem_ColumnSpan = value; }
        }
        /// <summary>
        /// Variant parameters : it may contain the index of a cursor or a selection
        /// </summary>
        public int Param1
        {
            get { return m_param1; }
            set { m_param1 = value; }
        }
        /// <summary>
        /// Variant parameters : it may contain the index of a cursor or a selection
        /// </summary>
        public object Parameters
        {
            get { return m_param; }
            set { m_param = value; }
        }
        /// <summary>
        /// Name of the control to which apply controlLayout 
        /// </summary>
        public string Name
        {
            get { return m_xmlAttrib_name; }
            set { m_xmlAttrib_name = value; }
        }
        public List<(string, object)> AdditionalParameters => m_xmlAttrib_AdditionalParameters;
        #endregion auto property

        public override string ToString()
        {
            return string.Format("{0} [{1},{2},{3},{4}] [{5},{6}]", XmlElem_ControlLayout, 
                m_xmlAttrib_name, Kind.BStringify<ControlKind>(), CellPosition.Row,CellPosition.Column,
                RowSpan,ColumnSpan);

        }

        #region XML Serialization -------------------------------------------------------
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary is null");
            }

            dictionary.Add(XmlElem_ControlLayout);
            dictionary.Add(XmlAttrib_Name);
            dictionary.Add(XmlElem_CellPosition);
            dictionary.Add(XmlElem_RowSpan);
            dictionary.Add(XmlElem_ColumnSpan);
        }
        /// <summary>
        /// Read the name, kind, cell position, row span and column span attributes of the current element.
        /// </summary>
        /// <param name="reader"></param>
        public virtual void LoadFrom(XmlReader reader)
        {
            // Param1 and the additional parameters are not read here, so they keep their
            // constructor defaults; so does CellPosition when the element has none.
            m_xmlAttrib_name = reader.GetAttribute(XmlAttrib_Name);
            string[] cell = reader.GetAttribute(XmlElem_CellPosition)?.Split(',');
            if (cell != null)
                CellPosition = new TableLayoutPanelCellPosition(cell[0].BParse2<int>(), cell[1].BParse2<int>());
            // GetAttribute returns null when the attribute is absent; what the parse helpers then
            // do is determined by their own code.
            Kind = (ControlKind)reader.GetAttribute("Kind").BArrayToType<ControlKind>();
            RowSpan = reader.GetAttribute(XmlElem_RowSpan).BParse2<int>();
            ColumnSpan = reader.GetAttribute(XmlElem_ColumnSpan).BParse2<int>();
        }
        /// <summary>
        /// Write the control layout element with its name, kind, cell position, row span and column span attributes.
        /// </summary>
        /// <param name="writer"></param>
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_ControlLayout);
            writer.WriteAttributeString(XmlAttrib_Name, string.Format("{0}", Name));
            // The "G" format writes the enum by name, so that is the form the loader must parse
            // back.
            writer.WriteAttributeString("Kind", string.Format("{0:G}", Kind));
            writer.WriteAttributeString(XmlElem_CellPosition, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", CellPosition.Column, CellPosition.Row));
            writer.WriteAttributeString(XmlElem_RowSpan, string.Format("{0}", RowSpan));
            writer.WriteAttributeString(XmlElem_ColumnSpan, string.Format("{0}", ColumnSpan));
            writer.WriteEndElement();
        }
        #endregion XML Serialization -------------------------------------------------------
    }
}
