 using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Minerex.MediaFrame
{
	/// <summary>
	/// The base MediaFrameException.
	/// </summary>
	[Serializable()]
	public class MediaFrameException:ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A service exception.
	/// </summary>
	[Serializable()]
	public class MediaFrameServiceException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameServiceException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameServiceException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameServiceException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameServiceException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameServiceException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameServiceException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A target exists exception.
	/// </summary>
	[Serializable()]
	public class MediaFrameTargetExistsException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameTargetExistsException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameTargetExistsException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameTargetExistsException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameTargetExistsException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameTargetExistsException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameTargetExistsException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A configuration exception.
	/// </summary>
	[Serializable()]
	public class MediaFrameConfigException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameConfigException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameConfigException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameConfigException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameConfigException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameConfigException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameConfigException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// An Asset is Read Only
	/// </summary>
	[Serializable()]
	public class MediaFrameAssetReadOnlyException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameAssetReadOnlyException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameAssetReadOnlyException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameAssetReadOnlyException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameAssetReadOnlyException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameAssetReadOnlyException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameAssetReadOnlyException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// An Asset is In Use
	/// </summary>
	[Serializable()]
	public class MediaFrameAssetInUseException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameAssetInUseException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameAssetInUseException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameAssetInUseException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameAssetInUseException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameAssetInUseException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameAssetInUseException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// System Busy
	/// </summary>
	[Serializable()]
	public class MediaFrameSystemBusyException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameSystemBusyException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameSystemBusyException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameSystemBusyException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameSystemBusyException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameSystemBusyException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameSystemBusyException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A service is unsupported
	/// </summary>
	[Serializable()]
	public class MediaFrameServiceNotSupportedException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameServiceNotSupportedException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameServiceNotSupportedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameServiceNotSupportedException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameServiceNotSupportedException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameServiceNotSupportedException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameServiceNotSupportedException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A URI was not found
	/// </summary>
	[Serializable()]
	public class MediaFrameURINotFoundException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameURINotFoundException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameURINotFoundException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameURINotFoundException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameURINotFoundException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameURINotFoundException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameURINotFoundException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A URI association already exists
	/// </summary>
	[Serializable()]
	public class MediaFrameURIAssociationExistsException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameURIAssociationExistsException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameURIAssociationExistsException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameURIAssociationExistsException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameURIAssociationExistsException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameURIAssociationExistsException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameURIAssociationExistsException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// Failed to delete a source URI after it was validated.
	/// </summary>
	[Serializable()]
	public class MediaFrameFailedToDeleteSourceURIException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFailedToDeleteSourceURIException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameFailedToDeleteSourceURIException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFailedToDeleteSourceURIException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameFailedToDeleteSourceURIException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFailedToDeleteSourceURIException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameFailedToDeleteSourceURIException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A requested managed device was not available
	/// </summary>
	[Serializable()]
	public class MediaFrameManagedDeviceUnavailableException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameManagedDeviceUnavailableException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameManagedDeviceUnavailableException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameManagedDeviceUnavailableException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameManagedDeviceUnavailableException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameManagedDeviceUnavailableException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameManagedDeviceUnavailableException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// Invalid Registered Type Exception
	/// </summary>
	[Serializable()]
	public class MediaFrameInvalidRegisteredTypeException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameInvalidRegisteredTypeException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameInvalidRegisteredTypeException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameInvalidRegisteredTypeException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameInvalidRegisteredTypeException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameInvalidRegisteredTypeException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameInvalidRegisteredTypeException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// Invalid MDI Name exception
	/// </summary>
	[Serializable()]
	public class MediaFrameMDINameInvalidException : MediaFrameException		
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameMDINameInvalidException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameMDINameInvalidException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameMDINameInvalidException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameMDINameInvalidException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameMDINameInvalidException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameMDINameInvalidException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}
	/// <summary>
	/// Invalid MetadataDoesNotExist exception
	/// </summary>
	[Serializable()]
	public class MediaFrameMetadataDoesNotExist : MediaFrameException		
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameMetadataDoesNotExist"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameMetadataDoesNotExist(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameMetadataDoesNotExist"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameMetadataDoesNotExist(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameMetadataDoesNotExist"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameMetadataDoesNotExist(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A non-static field should not be update
	/// </summary>
	[Serializable()]
	public class MediaFrameFieldShouldNotBeUpdated : MediaFrameException		
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFieldShouldNotBeUpdated"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameFieldShouldNotBeUpdated(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFieldShouldNotBeUpdated"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameFieldShouldNotBeUpdated(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFieldShouldNotBeUpdated"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameFieldShouldNotBeUpdated(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}
	/// <summary>
	/// A non-static field should not be removed
	/// </summary>
	[Serializable()]
	public class MediaFrameFieldShouldNotBeRemoved : MediaFrameException		
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFieldShouldNotBeRemoved"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameFieldShouldNotBeRemoved(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFieldShouldNotBeRemoved"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameFieldShouldNotBeRemoved(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameFieldShouldNotBeRemoved"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameFieldShouldNotBeRemoved(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// The media frame transfer exception.
	/// </summary>
	[Serializable()]
	public class MediaFrameTransferException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameTransferException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public MediaFrameTransferException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameTransferException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public MediaFrameTransferException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaFrameTransferException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected MediaFrameTransferException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// Version exception.
	/// </summary>
	[Serializable()]
	public class VersionException:MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VersionException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public VersionException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VersionException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public VersionException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VersionException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected VersionException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// A client could not be reached.
	/// </summary>
	[Serializable()]
	public class ClientNotAvailableException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClientNotAvailableException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public ClientNotAvailableException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientNotAvailableException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public ClientNotAvailableException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientNotAvailableException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected ClientNotAvailableException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// An invalid field was specified.
	/// </summary>
	[Serializable()]
	public class InvalidFieldException : MediaFrameException
	{
		#region Members

		/// <summary>
		/// The field that was invalid.
		/// </summary>
		protected Metadata.FieldIdentifier field;
		#endregion //Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidFieldException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public InvalidFieldException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidFieldException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidFieldException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidFieldException"/> class.
		/// </summary>
		/// <param name="field">The field name.</param>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public InvalidFieldException(Metadata.FieldIdentifier field,string message,
			Exception innerException)
			:this(message,innerException)
		{
			// Assigned after the chained constructor has set the message and inner exception. The
			// two constructors that take no field leave it at its default value.
			this.field = field;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidFieldException"/> class.
		/// </summary>
		/// <param name="field">The invalid field.</param>
		/// <param name="message">The error message.</param>
		public InvalidFieldException(Metadata.FieldIdentifier field,string message)
			: this(message)
		{
			// Same order as the constructor above: the base exception is built first, then the
			// field is attached.
			this.field = field;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidFieldException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected InvalidFieldException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the field.
		/// </summary>
		/// <value>The field.</value>
		public Metadata.FieldIdentifier Field
		{
			get
			{
				return field;
			}

			// The setter lets a catch block attach or replace the field after the exception is
			// built, before it is thrown again.
			set
			{
				this.field = value;
			}
		}

		/// <summary>
		/// Gets the name of the field.
		/// </summary>
		/// <value>The name of the field.</value>
		public string FieldName
		{
			// Reads Name from whatever Field holds at the time of the call, so it follows later
			// changes made through the setter.
			get 
			{ 
				return field.Name;
			}
		}
		#endregion //Properties
	}

	/// <summary>
	/// Defines an exception tthat is thrown when a MHeg scene fails to execute because an 
	/// associated license was not found.
	/// </summary>
	[Serializable()]	
	public class NoLicenseFoundException : MediaFrameException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NoLicenseFoundException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		public NoLicenseFoundException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NoLicenseFoundException"/> class.
		/// </summary>
		/// <param name="message">The error message.</param>
		/// <param name="innerException">The inner exception.</param>
		public NoLicenseFoundException(string message,Exception innerException)
			: base(message,innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NoLicenseFoundException"/> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected NoLicenseFoundException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
	}

	/// <summary>
	/// Exception to throw when a transfer failed to cancel gracefully
	/// </summary>
	[Serializable()]
	public class TransferCancelException : MediaFrameException
	{
		#region Members
		/// <summary>
		/// No public constructor leaves this null. The constructors without a token list store an
		/// empty array.
		/// </summary>
		Transfer.TransferToken[] tokens;
    #endregion //Members
    #region Properties
		/// <summary>
		/// Gets the tokens that failed
		/// </summary>
		/// <returns></returns>
		public Transfer.TransferToken[] FailedTokens {get {return tokens;}}
    #endregion //Properties
    #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="message">Exception Message</param>
		public TransferCancelException(string message)
			:base(message)
		{
			// An empty array rather than null, so callers can loop over FailedTokens without a
			// null check.
			tokens = new Transfer.TransferToken[0];
		}
		/// <summary>
		/// Constructor with token
		/// </summary>
		/// <param name="message">Exception Message</param>
		/// <param name="failedTokens">Failed Transfers</param>
		public TransferCancelException(string message,Transfer.TransferToken[] failedTokens)
			: base(message)
		{
			// A null failedTokens throws NullReferenceException here. Pass an empty array when no
			// token failed.
			tokens = new Transfer.TransferToken[failedTokens.Length];
			// The stored array is a new one, so later changes to the caller's array do not show
			// through FailedTokens. For example, 3 tokens passed in give a 3-element array with
			// the same entries in the same order.
			failedTokens.CopyTo(tokens,0);
		}
		/// <summary>
		/// Exception constructor with inner exception
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public TransferCancelException(string message,Exception innerException)
			:base(message,innerException)
		{
			// Empty, not null, the same as the message-only constructor.
			tokens = new Transfer.TransferToken[0];
		}
		/// <summary>
		/// Constructor with token and inner exception
		/// </summary>
		public TransferCancelException(string message,Exception innerException,Transfer.TransferToken[] failedTokens)
			:base(message,innerException)
		{
			// Same as the two-argument token constructor: a null array throws here.
			tokens = new Transfer.TransferToken[failedTokens.Length];
			// The stored array is independent of the caller's array.
			failedTokens.CopyTo(tokens,0);
		}
		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Serialization Context</param>
		protected TransferCancelException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
			tokens = (Transfer.TransferToken[])info.GetValue("FailedTokens",typeof(Transfer.TransferToken[]));
		}
    #endregion //Constructors
		/// <summary>
		/// Writes the failed tokens along with the base exception data.
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Serialization Context</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("FailedTokens",tokens);
		}
	}
	/// <summary>
	/// Exception to throw when attempting an illigal smartbin operation
	/// </summary>
	[Serializable()]
	public class IllegalSmartBinOperationException : MediaFrameException
	{
    #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		/// <param name="message">Exception Message</param>
		public IllegalSmartBinOperationException(string message)
			:base(message)
		{
		}
		/// <summary>
		/// Exception constructor with inner exception
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public IllegalSmartBinOperationException(string message,Exception innerException)
			:base(message,innerException)
		{
		}
		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Serialization Context</param>
		protected IllegalSmartBinOperationException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
		}
    #endregion //Constructors
	}
}
