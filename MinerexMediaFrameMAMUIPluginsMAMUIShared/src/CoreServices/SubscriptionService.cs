using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Minerex.MediaFrame.Subscriptions;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    /// <summary>
    /// Process-wide event bus. Subscribe records which events of a type are wanted (filters
    /// matched against MediaFrameEvent.Matches and the event's Cause, '*' as wildcard, a flags
    /// filter such as "MetadataAdded, MetadataUpdated" naming alternatives). InvokeLocalNotify
    /// raises an event on AssetEvent/MetadataEvent/AskEvent/ResolverEvent, on the calling thread,
    /// when an open subscription of its type matches it, or when none of its type is open
    /// (listeners that only attach to the events then hear every local event).
    /// </summary>
    public class SubscriptionService : SharedObjectsBase
    {
        private static volatile SubscriptionService instance;

        private Dictionary<Guid, SubscriptionFilter[]> m_subscriptions = new Dictionary<Guid, SubscriptionFilter[]>();
        private Dictionary<Guid, string> m_subscriptionTypes = new Dictionary<Guid, string>();

        public event AssetEventDelegate AssetEvent;
        public event MetadataEventDelegate MetadataEvent;
        public event AskEventDelegate AskEvent;
        public event ResolverEventDelegate ResolverEvent;

        public static SubscriptionService GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(SubscriptionService))
                {
                    if (instance == null)
                        instance = new SubscriptionService();
                }
            }
            return instance;
        }

        private SubscriptionService()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            LogSuccessfulCommunication();
        }

        /// <summary>
        /// Drops every subscription; handlers attached to the events stay attached.
        /// </summary>
        public override void Cleanup()
        {
            lock (m_subscriptions)
            {
                m_subscriptions.Clear();
                m_subscriptionTypes.Clear();
            }
            base.Cleanup();
        }

        /// <summary>
        /// Opens a subscription to events of the given type that match any of the filters (no
        /// filters: every event of the type). Returns its id for Unsubscribe.
        /// </summary>
        public Guid Subscribe(EventType type, SubscriptionFilter[] filters)
        {
            Guid id = Guid.NewGuid();
            lock (m_subscriptions)
            {
                m_subscriptions[id] = (filters != null) ? (SubscriptionFilter[])filters.Clone() : new SubscriptionFilter[0];
                m_subscriptionTypes[id] = type.ToString();
            }
            return id;
        }

        public void Unsubscribe(Guid subscription)
        {
            lock (m_subscriptions)
            {
                m_subscriptions.Remove(subscription);
                m_subscriptionTypes.Remove(subscription);
            }
        }

        /// <summary>
        /// Raises an event produced in this process to the listeners of its type.
        /// </summary>
        public void InvokeLocalNotify(MediaFrameEvent evt)
        {
            if (evt == null || !IsWanted(evt))
                return;

            if (evt is Subscriptions.AssetEvent)
            {
                AssetEventDelegate handler = AssetEvent;
                if (handler != null) handler((Subscriptions.AssetEvent)evt);
            }
            else if (evt is Subscriptions.MetadataEvent)
            {
                MetadataEventDelegate handler = MetadataEvent;
                if (handler != null) handler((Subscriptions.MetadataEvent)evt);
            }
            else if (evt is Subscriptions.AskEvent)
            {
                AskEventDelegate handler = AskEvent;
                if (handler != null) handler((Subscriptions.AskEvent)evt);
            }
            else if (evt is Subscriptions.ResolverEvent)
            {
                ResolverEventDelegate handler = ResolverEvent;
                if (handler != null) handler((Subscriptions.ResolverEvent)evt);
            }
        }

        private bool IsWanted(MediaFrameEvent evt)
        {
            List<string> candidates;
            try
            {
                candidates = evt.Matches;
            }
            catch (NullReferenceException)
            {
                // an event raised without its URN/URI can still match by its cause
                candidates = new List<string>();
            }
            candidates.Add(evt.Cause);

            bool anyOfType = false;
            lock (m_subscriptions)
            {
                foreach (KeyValuePair<Guid, SubscriptionFilter[]> subscription in m_subscriptions)
                {
                    if (m_subscriptionTypes[subscription.Key] != evt.Type)
                        continue;
                    anyOfType = true;
                    if (subscription.Value.Length == 0)
                        return true;
                    foreach (SubscriptionFilter filter in subscription.Value)
                    {
                        if (filter != null && Matches(filter, evt.Type, candidates))
                            return true;
                    }
                }
            }
            return !anyOfType;
        }

        private static bool Matches(SubscriptionFilter filter, string eventType, List<string> candidates)
        {
            if (filter.Type != eventType || filter.Filter == null)
                return false;
            foreach (string part in filter.Filter.Split(','))
            {
                Regex pattern = new Regex("^" + Regex.Escape(part.Trim()).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
                foreach (string candidate in candidates)
                {
                    if (candidate != null && pattern.IsMatch(candidate))
                        return true;
                }
            }
            return false;
        }
    }
}
