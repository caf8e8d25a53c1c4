using System;
using System.Collections.Generic;

namespace Minerex.MediaFrame.Asset
{
  /// <summary>
  /// Names of the standard device properties. Both are byte counts stored as Int64.
  /// </summary>
  [Serializable]
  public class StandardDeviceProperties
  {
    /// <summary>
    /// Total physical storage space of this device.
    ///  Value is <see cref="Int64"/> of the number of bytes.
    /// </summary>
    public const string TotalStorageSpaceInBytes = "TotalStorageSpaceInBytes";

    /// <summary>
    /// Available physical storage space of this device.
    ///  Value is <see cref="Int64"/> of the number of bytes.
    /// </summary>
    public const string AvailableStorageSpaceInBytes = "AvailableStorageSpaceInBytes";

    /// <summary>
    /// Returns the type of a device property.
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns>Type object for the given device property name or null if not a standard property </returns>
    public static Type GetType ( string propertyName )
    {
      // Unlike the asset version, an unknown name gives null rather than an exception.
      Type t = null;
      if  (  propertyName == TotalStorageSpaceInBytes || 
        propertyName == AvailableStorageSpaceInBytes )
      {
        t = typeof ( Int64 );
      }
      return t;
    }

    /// <summary>
    /// Each name listed here must be recognised by GetType, otherwise its description gets a null
    /// type.
    /// </summary>
    public static PropertyDescription[] GetStandardDeviceProperties()
    {
      List<PropertyDescription> propertyNames = new List<PropertyDescription> ();
      propertyNames.Add ( GetDevicePropertyDescription(AvailableStorageSpaceInBytes) );
      propertyNames.Add ( GetDevicePropertyDescription(TotalStorageSpaceInBytes));
      return propertyNames.ToArray ();
    }
    private static PropertyDescription GetDevicePropertyDescription ( string name )
    {
      PropertyDescription propDescription = new PropertyDescription ( name, GetType ( name ) ); 
      return propDescription;
    }

  }
}
