using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
  [Serializable]
  [XmlType ( "FieldIdentifier" ) ]
  public class FieldIdentifier
  {
    /// <summary>
    /// A default constructor for serialization
    /// </summary>
    public FieldIdentifier ()
    {
      name = string.Empty;
      table = string.Empty;
    }

    /// <summary>
    /// A constructor to Generate a Field Identifier from
    /// a FieldIdentifer table and a Field name
    /// </summary>
    /// <param name="table"></param>
    /// <param name="name"></param>
    public FieldIdentifier ( string table, string name )
    {
      this.table = table;
      this.name = name;
    }

    /// <summary>
    /// A constructor to Generate a Field identifier just from the field's name.
    /// The default value for Table is set . 
    /// This is used by Metadata element insert - update etc.
    /// </summary>
    /// <param name="name"></param>
    public FieldIdentifier ( string name )
    {
      // Used when only a field name is known, and places the field in the default metadata table.
      table = "MetadataTbl";
      this.name = name;
    }

    /// <summary>
    /// Gets or sets the DC field name of the element
    /// </summary>
    [XmlElement ( "Name" ) ]
    public string Name
    {
      get { return name ; }
      set { name = value; }
    } 

    /// <summary>
    /// Gets or sets the Metadata table name of the element
    /// </summary>
    [XmlElement ( "Table" ) ]
    public string Table
    {
      get { return table; }
      set { table = value; }
    }

    public string FullId
    {
      get { return ToString (); }
    }

    public override string ToString()
    {
      // A null or empty table omits both the table and the dot, so the result is just the name.
      if ( string.IsNullOrEmpty( table ) )
        return name;
      return string.Format ( "{0}.{1}", table, name );
    }

    /// <summary>
    /// Gets  the hashcode for this object
    /// </summary>
    public override int GetHashCode()
    {
      // Hashing the same table.name string that Equals compares keeps equal identifiers at equal
      // hashes.
      return ToString ().GetHashCode ();
    }

    /// <summary>
    /// Overrides Equals member function for FieldIdentifier class, checks for
    /// 1. type
    /// 2. name and table of the field
    /// returns false unless both are matching
    /// </summary>
    /// <param name="obj">Object to which this object is being compared</param>
    /// <returns>Compare result of the concerned objects/value</returns>
    public override bool Equals ( object obj )
    {
      FieldIdentifier fi = obj as FieldIdentifier;
      if ( fi == null )
        return false;
      // Comparison is ordinal and case-sensitive, and a null table differs from an empty one.
      if ( name != fi.name || table != fi.table )
        return false;
      return true;
    }

    protected string name;
    protected string table;
  }
}
