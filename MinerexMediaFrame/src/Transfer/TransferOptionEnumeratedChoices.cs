/*
 * Lists the exact TransferOption values accepted for a named option, on top of the name kept by
 * the base class. XML serialization goes through XmlChoices, while code uses Choices.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Minerex.MediaFrame.Transfer
{
	/// <summary>
	/// TransferOptionEnumeratedChoices defines a set of values that will be accepted by the service for a particular TransferOption.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(TransferOptionChoices))]
	[XmlInclude(typeof(TransferOption))]
	[XmlType("EnumeratedChoices")]
	public class TransferOptionEnumeratedChoices : TransferOptionChoices
	{
		/// <summary>
		/// Stays null after the parameterless constructor until Choices or XmlChoices is set.
		/// </summary>
		private List<TransferOption> choices;

		public TransferOptionEnumeratedChoices() : base()
		{
		}

		public TransferOptionEnumeratedChoices(String optionName, TransferOption[] choices) : base(optionName)
		{
			this.choices = new List<TransferOption>(choices.Length);
			this.choices.AddRange(choices);
		}

		/// <summary>
		/// Hidden from XML so the list is written only once, through XmlChoices under the element
		/// "Choices".
		/// </summary>
		[XmlIgnore]
		public TransferOption[] Choices
		{
			get
			{
				// Returns a copy, so changes to the array do not reach this object.
				return choices.ToArray();
			}
			set
			{
				this.choices = new List<TransferOption>(value.Length);
				this.choices.AddRange(value);
			}
		}

		[XmlElement("Choices")]
		public List<TransferOption> XmlChoices
		{
			get
			{
				// Returns the live list itself, so additions through it do change this object.
				return this.choices;
			}
			set
			{
				this.choices = value;
			}
		}

		/// <summary>
		/// Requires the same type and name, then equal counts and membership, ignoring order;
		/// [Flip, Scale] equals [Scale, Flip].
		/// </summary>
		public override bool Equals(object obj)
		{
			TransferOptionEnumeratedChoices toec = obj as TransferOptionEnumeratedChoices;
			if (toec == null)
				return false;

			if (base.Equals(obj) == false)
				return false;

			if (toec.choices.Count == this.choices.Count)
			{
				foreach (TransferOption choice in this.choices)
				{
					if (!toec.choices.Contains(choice))
						return false;
				}
			}
			else
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
