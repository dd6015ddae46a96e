using System;
using System.Collections.Generic;

namespace NETCommon.DataAccessLayer
{
    /// <summary>Kind of value a view column shows.</summary>
    public enum DataPropertyType
    {
        All,
        String,
        Boolean,
    }

    /// <summary>One grid column: the item property it shows, its header and width.</summary>
    public class XmlDataObjectViewColumn
    {
        public string Name { get; private set; }
        public string Header { get; private set; }
        public int Width { get; private set; }
        public DataPropertyType Type { get; private set; }

        public XmlDataObjectViewColumn(string propertyName, string headerText, int width)
            : this(propertyName, headerText, width, DataPropertyType.String)
        {
        }

        public XmlDataObjectViewColumn(string propertyName, string headerText, int width, DataPropertyType propertyType)
        {
            Name = propertyName;
            Header = headerText;
            Width = width;
            Type = propertyType;
        }
    }

    /// <summary>The columns a grid shows for a collection of XML data objects.</summary>
    public class XmlDataObjectView
    {
        public IList<XmlDataObjectViewColumn> Columns { get; private set; }

        public XmlDataObjectView(params XmlDataObjectViewColumn[] columns)
        {
            Columns = new List<XmlDataObjectViewColumn>(columns);
        }
    }
}
