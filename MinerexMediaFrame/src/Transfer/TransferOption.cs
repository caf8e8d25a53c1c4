namespace Minerex.MediaFrame.Transfer
{
    #region Using Directives

	using System;
	using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// A device-specific option: a name/value pair scoped to the MDI it applies to.
    /// </summary>
    [Serializable]
    [XmlType("TransferOption")]
    [XmlInclude(typeof(URI))]
    public class TransferOption
    {
        #region Attributes

        private URI mdi;

        private String optionName;

        private object optionValue;
        #endregion

        #region Constructors

        public TransferOption()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves the MDI null, so MDIName throws until Mdi is set.
        /// </summary>
        public TransferOption(URI mdi, string name, object value)
        {
            this.mdi         = mdi;
            this.optionName  = name;
            this.optionValue = value;
        }

        #endregion

        #region Methods

        #region Accessors

        /// <remarks> Specifies the name of an MDI. </remarks>
        /// <returns> The name of the MDI for which this option 
        ///		should be applied.</returns>
        [XmlIgnore]
        public  String MDIName
		{
			get
			{
				return this.mdi.Device;
			}
			set 
			{
                this.mdi.Device = value;
                return;
			}
		} // MDIName

        /// <remarks> Specifies the URI of an MDI. </remarks>
        /// <returns> The URI of the MDI for which this option 
        ///		should be applied.</returns>
        [XmlElement("Mdi")]
        public   URI Mdi
		{
			get
			{
				return this.mdi;
			}
			set 
			{
                this.mdi = value;
                return;
			}
		} // Mdi

        [XmlAttribute("Name")]
        public String Name
        {
            get
            {
                return this.optionName;
            }
            set
            {
                this.optionName = value;
                return;
            }
        }


        /// <summary>
        /// Value is typed object, so XML serialization handles it only when its runtime type is one
        /// the serializer knows about.
        /// </summary>
        [XmlElement("Value")]
        public object Value
        {
            get
            {
                return this.optionValue;
            }
            set
            {
                this.optionValue = value;
                return;
            }
        }
        #endregion

        #region Usual Suspects

        /// <summary>
        /// Overridden equivalence operator lets us compare transfer options
        /// </summary>
        public override bool Equals(object obj)
        {
            TransferOption otheroption = obj as TransferOption;
            if( otheroption == null)
            {
                return false;
            }

            // MDIs are compared by string form; a null MDI equals only another null MDI.
            if (this.mdi == null)
            {
                if (otheroption.mdi != null)
                {
                    return false;
                }
            }
            else if( otheroption.mdi == null || this.mdi.ToString() != otheroption.mdi.ToString())
            {
                return false;
            }

            // A null option value equals only another null option value.
            if (this.optionName != otheroption.optionName 
                || !object.Equals(this.optionValue, otheroption.optionValue))
            {
                return false;
            }

            return true;
        } // Equals()

        /// <summary>
        /// Hash of the option name, which Equals compares, so equal options hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.optionName == null ? 0 : this.optionName.GetHashCode();
        }
        #endregion

        #endregion

    } // class
}
