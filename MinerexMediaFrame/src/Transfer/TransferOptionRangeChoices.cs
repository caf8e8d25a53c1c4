/*
 * Describes an integer range accepted for a named transfer option. Min and Max are serialized as
 * XML attributes beside the base class's Name.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// TransferOptionRangeChoices defines a minimum and maximum value that will be accepted for a particular TransferOption.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(TransferOptionChoices))]
	[XmlType("RangeChoices")]
	public class TransferOptionRangeChoices : TransferOptionChoices
	{
		/// <summary>
		/// Public as well as wrapped by the properties, so both paths read and write the same
		/// value.
		/// </summary>
		public Int32 minValue;
		public Int32 maxValue;

		public TransferOptionRangeChoices() : base()
		{
		}

		public TransferOptionRangeChoices(String optionName, Int32 min, Int32 max)
			: base(optionName)
		{
			// Stored as given; nothing here checks that min is not above max.
			this.minValue = min;
			this.maxValue = max;
		}

		[XmlAttribute("Min")]
		public Int32 MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				this.minValue = value;
			}
		}

		[XmlAttribute("Max")]
		public Int32 MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				this.maxValue = value;
			}
		}

		/// <summary>
		/// Requires the same type and name, then both bounds; ("Scale", 1, 10) differs from
		/// ("Scale", 1, 12).
		/// </summary>
		public override bool Equals(object obj)
		{
			TransferOptionRangeChoices torc = obj as TransferOptionRangeChoices;
			if (torc == null)
				return false;

			if (base.Equals(obj) == false)
				return false;

			if (torc.MaxValue != this.MaxValue || torc.MinValue != this.MinValue)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
