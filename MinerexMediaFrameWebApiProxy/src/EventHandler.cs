/*
 * Receives events through SOAP web methods and passes each one to .NET event subscribers. Every
 * incoming event first goes to the general MediaFrameEventHandler. It is then routed by its string
 * Type to one typed event. The batch method feeds each list item through the single-event path in
 * order.
 */
using System;
using System.Web.Services;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.WebApi.Proxy {
	/// <summary>
	/// These XmlInclude attributes let XmlSerializer read derived event classes that arrive where a
	/// MediaFrameEvent parameter is declared.
	/// </summary>
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.ResolverEvent))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.AskEvent))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.AssetEvent))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.MetadataEvent))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.ProxyEvent))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.AdminEvent))]
	[System.Web.Services.WebServiceBindingAttribute(Name="EventHandlerBinding", Namespace="http://minerex.com/MediaFrame/", ConformsTo=System.Web.Services.WsiProfiles.BasicProfile1_1, EmitConformanceClaims=true)]
	[WebServiceAttribute(Name="EventHandler", Namespace="http://minerex.com/MediaFrame/")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Minerex.MediaFrame.Subscriptions.TransferEvent))]
	public class EventHandler : object {
		/// <summary>
		/// Each event is raised only when it has at least one subscriber, so raising it with none
		/// attached is harmless.
		/// </summary>
		public event AskEventDelegate AskEventHandler;
		public event AssetEventDelegate AssetEventHandler;
		public event ProxyEventDelegate ProxyEventHandler;
		public event ResolverEventDelegate ResolverEventHandler;
		public event TransferEventDelegate TransferEventHandler;
		public event MediaFrameEventDelegate MediaFrameEventHandler;
		public event MetadataEventDelegate MetadataEventHandler;
		
		[System.Web.Services.WebMethodAttribute()]
		public void HandleMediaFrameEvent(MediaFrameEvent e) {
			// The general handler runs for every event, before and regardless of the typed
			// dispatch below.
			if (MediaFrameEventHandler != null)
				MediaFrameEventHandler(e);
			// Matching is exact and case-sensitive. Any other Type value, such as "Admin", reaches
			// only the general handler.
			switch(e.Type)
			{
				case "Metadata":
					// `as` yields null when the object is not a MetadataEvent, so the subscriber
					// then receives null.
					if (MetadataEventHandler != null)
						MetadataEventHandler(e as MetadataEvent);
					break;

				case "Ask":
					if (AskEventHandler != null)
						AskEventHandler(e as AskEvent);
					break;

				case "Asset":
					if (AssetEventHandler != null)
						AssetEventHandler(e as AssetEvent);
					break;

				case "Proxy":
					if (ProxyEventHandler != null)
						ProxyEventHandler(e as ProxyEvent);
					break;

				case "Resolver":
					if (ResolverEventHandler != null)
						ResolverEventHandler(e as ResolverEvent);
					break;

				case "Transfer":
					if (TransferEventHandler != null)
						TransferEventHandler(e as TransferEvent);
					break;

			}
		}
		
		[System.Web.Services.WebMethodAttribute()]
		public void HandleMediaFrameEvents(List<MediaFrameEvent> events) {
			// Items are handled one after another on the calling thread. An exception from any
			// subscriber stops the remaining items.
			foreach(MediaFrameEvent e in events)
				HandleMediaFrameEvent(e);
		}
		
		[System.Web.Services.WebMethodAttribute()]
		public bool Ping() {
			// Does no work and always returns true, so callers can check that the service answers.
			return true;
		}
	}
}
