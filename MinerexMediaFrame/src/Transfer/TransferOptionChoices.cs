/*
 * Abstract base for the accepted values of one transfer option, holding only the option name,
 * which is serialized as the XML attribute "Name". The XmlInclude attributes let XmlSerializer
 * read and write the range and enumerated subclasses through this base type.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// TransferOptionChoices defines the choices available for the TransferOption (i.e., Flip, Scale, etc)
	/// </summary>
	[Serializable]
	[XmlType("TransferOptionChoices")]
	[XmlInclude(typeof(TransferOptionRangeChoices))]
	[XmlInclude(typeof(TransferOptionEnumeratedChoices))]
	public abstract class TransferOptionChoices
	{
		private String optionName;

		public TransferOptionChoices()
		{
		}

		public TransferOptionChoices(String name)
		{
			this.optionName = name;
		}

		[XmlAttribute("Name")]
		public String OptionName
		{
			get
			{
				return this.optionName;
			}
			set
			{
				this.optionName = value;
			}
		}

		/// <summary>
		/// Checks only OptionName using string ==, so two null names count as equal; subclasses
		/// call this first and then compare their own data.
		/// </summary>
		public override bool Equals(object obj)
		{
			TransferOptionChoices toc = obj as TransferOptionChoices;
			if (toc == null)
				return false;

			if (toc.OptionName != this.OptionName)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
