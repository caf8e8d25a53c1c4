using System;
using System.Xml;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
	/// <summary>
	/// MetadataTransform contains an XSLT transform capable of transforming data from a given input type to an output type.  MetadataTransforms are typically
	/// used to convert metadata into user and application metadata, or vice-versa.  MetadataTransforms are registered with the RTXResolver using the
	/// IResolver.RegisterTransform method.
	/// </summary>
	[Serializable]
	[XmlType("MetadataTransform")]
	[XmlInclude(typeof(RegisteredType))]
	public class MetadataTransform
	{
		protected RegisteredType input;
		protected RegisteredType output;
		protected String transform;

		public MetadataTransform()
		{
			//must initialize String and collection fields since they are used in the Equals method
			this.Transform = String.Empty;

			this.input = new RegisteredType();
			this.output = new RegisteredType();
		}

		public MetadataTransform(RegisteredType input, RegisteredType output, String transform)
		{
			// This constructor stores its arguments as given, so input and output may be null.
			// Equals then throws because it calls input.Equals.
			this.input = input;
			this.output = output;
			this.transform = transform;
		}

		[XmlElement("Input")]
		public RegisteredType Input
		{
			get
			{
				return input;
			}
			set
			{
				input = value;
			}
		}

		[XmlElement("Output")]
		public RegisteredType Output
		{
			get
			{
				return output;
			}
			set
			{
				output = value;
			}
		}

		[XmlElement("Transform")]
		public String Transform
		{
			get
			{
				return transform;
			}
			set
			{
				transform = value;
			}
		}

		[XmlIgnore]
		public System.Xml.Xsl.XslCompiledTransform XslTransform
		{
			// Each read creates and compiles a new transform. Cache the result when it is used
			// more than once. A null or invalid transform throws while loading.
			get
			{
				System.Xml.Xsl.XslCompiledTransform trans = new System.Xml.Xsl.XslCompiledTransform();
				System.IO.StringReader strReader = null;
				
				strReader = new System.IO.StringReader(transform);
				trans.Load(XmlReader.Create(strReader));
				
				return trans;
			}
		}

		public override bool Equals(object obj)
		{
			MetadataTransform mt = obj as MetadataTransform;

			if (mt == null)
			{
				return false;
			}

			// Transform text is compared exactly, so differences only in whitespace make two
			// transforms unequal.
			if (!(input.Equals(mt.input) &&
					output.Equals(mt.output) &&
					transform == mt.transform))
				return false;
			else
				return true;
		}

		public override int GetHashCode()
		{
			// Based on the transform text, which Equals compares exactly, so equal instances
			// get equal hash codes.
			return transform == null ? 0 : transform.GetHashCode();
		}
	}
}
