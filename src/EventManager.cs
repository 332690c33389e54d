using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static facade over one scene instance. Calls fail with a NullReferenceException until Awake has
/// set instance. Each dictionary value is a List&lt;Tuple&lt;WeakReference, Action&lt;T&gt;&gt;&gt;
/// for its key's T, which is why the values are stored as IList.
/// </summary>
public class EventManager : MonoBehaviour
{
    private static EventManager instance;
    public bool DEBUG_SUBSCRIPTIONS;
    public bool DEBUG_EVENTS;

    // Just seems to be a way to allow for us to create subscriber lists that take a generic type as an argument
    private Dictionary<Type, System.Collections.IList> topicSubscribers = new Dictionary<Type, System.Collections.IList>();

    public static void Publish<T>(T publishedEvent)
    {
        instance._Publish<T>(publishedEvent);
    }

    public static void Subscribe<T>(MonoBehaviour subscriber, Action<T> callback)
    {
        instance._Subscribe<T>(subscriber, callback);
    }

    public static void Unsubscribe<T>(MonoBehaviour subscriber)
    {
        instance._Unsubscribe<T>(subscriber);
    }

    /// <summary>
    /// A second manager destroys its whole GameObject, so the first instance stays the target of
    /// the static methods.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    private void DebugLogSubscription(string message)
    {
        if (DEBUG_SUBSCRIPTIONS)
        {
            Debug.Log("EventManager: " + message);
        }
    }

    private void DebugLogEvent(string message)
    {
        if (DEBUG_EVENTS)
        {
            Debug.Log("EventManager: " + message);
        }
    }

    /// <summary>
    /// Callbacks run over a copy of the list, so a callback that subscribes or unsubscribes does
    /// not change the list being enumerated.
    /// </summary>
    private void _Publish<T>(T publishedEvent)
    {
        // Track the event type
        Type eventType = typeof(T);

        // Delete any dead subscribers from the subscriber list before publishing
        this.PruneSubscribers<T>();

        // Publish the event to the subscribers if this event type has any
        if (this.topicSubscribers.ContainsKey(eventType))
        {
            // Copy the subscriber list, create a new one, and pruned it
            List<Tuple<WeakReference, Action<T>>> subscribers = new List<Tuple<WeakReference, Action<T>>>(this.topicSubscribers[eventType].Cast<Tuple<WeakReference, Action<T>>>());
            this.DebugLogEvent("Publishing " + eventType + " event with contents " + publishedEvent.ToString() + " to " + subscribers.Count + " subscribers");

            // Execute the callback method for each subscriber to this event
            // This will cause enabling issues if the callback enables/disables the subscriber
            foreach(Tuple<WeakReference, Action<T>> pair in subscribers)
            {
                MonoBehaviour subscriber = pair.Item1.Target as MonoBehaviour;

                // Disabled or inactive subscribers stay registered but miss this event. Nothing is
                // queued for them.
                if (subscriber.enabled && subscriber.gameObject.activeInHierarchy)
                {
                    pair.Item2.Invoke(publishedEvent);
                }
            }
        }
        else
        {
            this.DebugLogEvent("Publishing " + eventType + " event with contents " + publishedEvent.ToString() + ", but the topic has no subscribers");
        }
    }

    /// <summary>
    /// There is no duplicate check: subscribing the same component twice for T runs both callbacks
    /// on every publish.
    /// </summary>
    public void _Subscribe<T>(MonoBehaviour subscriber, Action<T> callback)
    {
        // Track the event type
        Type eventType = typeof(T);

        // Create a new subscriber list for topics with no subscribers
        if (!this.topicSubscribers.ContainsKey(eventType))
        {
            // The list is created with its concrete tuple type so that later Cast<> calls succeed.
            this.topicSubscribers[eventType] = new List<Tuple<WeakReference, Action<T>>>();
        }

        // Add the subscriber pair to the subscriber list
        this.topicSubscribers[eventType].Add(new Tuple<WeakReference, Action<T>>(new WeakReference(subscriber), callback));

        this.DebugLogSubscription("Subscribing game object named \'" + subscriber.name + "' to " + eventType + " events");
    }

    /// <summary>
    /// Removes every callback this component registered for T. An unknown topic is a no-op and is
    /// not logged.
    /// </summary>
    public void _Unsubscribe<T>(MonoBehaviour subscriber)
    {
        // Track the event type
        Type eventType = typeof(T);

        // Delete any dead subscribers from the list before unregistering
        this.PruneSubscribers<T>();

        // Unregister the subscriber if this topic has any subscribers
        if (this.topicSubscribers.ContainsKey(eventType))
        {
            // Copy the subscriber list, remove all instances of that subscriber, and set it
            List<Tuple<WeakReference, Action<T>>> subscribers = new List<Tuple<WeakReference, Action<T>>>(this.topicSubscribers[eventType].Cast<Tuple<WeakReference, Action<T>>>());
            subscribers.RemoveAll(pair => pair.Item1.Target as MonoBehaviour == subscriber);
            // An emptied list stays in the dictionary until the next prune removes the key.
            this.topicSubscribers[eventType] = subscribers;

            this.DebugLogSubscription("Unsubscribing game object named \'" + subscriber.name + "' from " + eventType + " events");
        }
    }

    // Remove subscriber from the unregistered subscribers list if that subscriber has been destroyed
    private void PruneSubscribers<T>()
    {
        // Track the event type
        Type eventType = typeof(T);

        // Delete any dead subscribers from the list before publishing
        if (this.topicSubscribers.ContainsKey(eventType))
        {
            // Copy the subscriber list, test for dead subscribers, and remove them from a copy, then set it
            List<Tuple<WeakReference, Action<T>>> subscribers = new List<Tuple<WeakReference, Action<T>>>(this.topicSubscribers[eventType].Cast<Tuple<WeakReference, Action<T>>>());
            // IsAlive catches collected objects. Unity's == null catches destroyed components
            // whose managed object still exists.
            subscribers.RemoveAll(pair => !pair.Item1.IsAlive || (pair.Item1.Target as MonoBehaviour) == null);

            // Dropping empty topics lets ContainsKey mean "has live subscribers".
            if (subscribers.Count == 0)
            {
                this.topicSubscribers.Remove(eventType);
            }
            else
            {
                this.topicSubscribers[eventType] = subscribers;
            }
        }
    }
}
