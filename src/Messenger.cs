/*
 * Provides a string-keyed event bus: listeners register under an event name, and Broadcast calls
 * every delegate under that name with up to three arguments. All four Messenger classes share one
 * dictionary, so each event name is bound to one delegate type, and any mismatch throws when
 * adding, removing or broadcasting. Handlers combine as multicast delegates, and a name leaves the
 * table when its last listener is removed. A broadcast with no listeners does nothing unless
 * REQUIRE_LISTENER is passed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Decides whether a broadcast to an unregistered event name throws (REQUIRE_LISTENER) or quietly
/// does nothing.
/// </summary>
public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}

static internal class MessengerInternal {
	
	/// <summary>
	/// Maps each event name to the combined delegate of its listeners. A key holds null only
	/// between OnListenerAdding and the add that follows it.
	/// </summary>
	static public Dictionary<string,Delegate> eventTable = new Dictionary<string, Delegate>();
	
	static public readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;
	
	/// <summary>
	/// Inserts a null entry so the caller's indexer read finds the key. Throws if the existing
	/// listeners have a different delegate type, as when a Callback&lt;int&gt; is added to an event
	/// that already holds a Callback&lt;string&gt;.
	/// </summary>
	static public void OnListenerAdding (string eventType, Delegate listenerBeingAdded) {
		
		if (!eventTable.ContainsKey(eventType)) {
			eventTable.Add(eventType, null );
		}
		
		Delegate d = eventTable[eventType];
		if (d != null && d.GetType() != listenerBeingAdded.GetType()) {
			throw new ListenerException(string.Format("Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}", eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
		}
	}
	
	/// <summary>
	/// Before a removal, the name must be registered and its delegate must be non-null and of the
	/// same type; otherwise ListenerException is thrown.
	/// </summary>
	static public void OnListenerRemoving (string eventType, Delegate listenerBeingRemoved){
		
		if (eventTable.ContainsKey(eventType)) {
			
			Delegate d = eventTable[eventType];
			
			if (d == null) {
				throw new ListenerException(string.Format("Attempting to remove listener with for event type {0} but current listener is null.", eventType));
			} else if (d.GetType() != listenerBeingRemoved.GetType()) {
				throw new ListenerException(string.Format("Attempting to remove listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being removed has type {2}", eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
			}
		} else {
			throw new ListenerException(string.Format("Attempting to remove listener for type {0} but Messenger doesn't know about this event type.", eventType));
		}
	}
	
	/// <summary>
	/// Runs after the subtraction. Removing the last handler leaves null, so the key is dropped,
	/// and a later REQUIRE_LISTENER broadcast to it throws.
	/// </summary>
	static public void OnListenerRemoved (string eventType) {
		if (eventTable[eventType] == null) {
			eventTable.Remove(eventType);
		}
	}
	
	static public void OnBroadcasting (string eventType, MessengerMode mode) {
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType)) {
			throw new MessengerException(string.Format("Broadcasting message {0} but no listener found. Try marking the message with Messenger.MarkAsPermanent.", eventType));
		}
	}

	/// <summary>
	/// Used by the Broadcast methods when the stored delegate isn't their callback type, as with
	/// Messenger.Broadcast("play sound") while Sounder has registered a Callback&lt;string&gt;.
	/// </summary>
	static public BroadcastException CreateBroadcastSignatureException (string eventType) {
		return new BroadcastException(string.Format("Broadcasting message {0} but listeners have a different signature than the broadcaster.", eventType));
	}

	/// <summary>
	/// Base of the three exception types, so one catch handles every messenger error.
	/// </summary>
	public class MessengerException : Exception {
		public MessengerException (string msg) : base(msg) {}	
	}
	
	public class ListenerException : MessengerException {
		public ListenerException (string msg) : base(msg) {}
	}
	
	public class BroadcastException : MessengerException {
		public BroadcastException (string msg) : base(msg) {}
	}
}

//No parameters
	static public class Messenger {

	/// <summary>
	/// The same dictionary object as MessengerInternal.eventTable, shared with the generic classes.
	/// </summary>
	static private Dictionary<string,Delegate> eventTable = MessengerInternal.eventTable;

	static public void AddListener (string eventType, Callback handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		// Adding a handler to a null Callback yields just the handler, so the first listener needs
		// no special case. Later listeners are called in the order they were added.
		eventTable[eventType] = (Callback) eventTable[eventType] + handler;
	}
	
	static public void RemoveListener (string eventType, Callback handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		// Subtracting a handler that isn't in the list leaves the delegate unchanged.
		eventTable[eventType] = (Callback) eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	static public void Broadcast (string eventType) {
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast (string eventType, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		// Delegates are immutable, so listeners added or removed during these callbacks don't
		// change who is called this time. An exception from one listener stops the rest.
		if (eventTable.TryGetValue(eventType, out d)) {
			// A stored delegate of another type makes the as-cast null, and that is reported as
			// BroadcastException.
			Callback callback = d as Callback;
			if (callback != null) {
				callback();
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

//One parameter
static public class Messenger<T> {

	/// <summary>
	/// The one-argument form of the same pattern: Messenger&lt;int&gt;.Broadcast("point", 1)
	/// reaches GUIscript.addPoint.
	/// </summary>
	static private Dictionary<string,Delegate> eventTable = MessengerInternal.eventTable;
	
	static public void AddListener (string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T>) eventTable[eventType] + handler;
	}
	
	static public void RemoveListener (string eventType, Callback<T> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>) eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	static public void Broadcast (string eventType, T arg1) {
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}
	
	static public void Broadcast (string eventType, T arg1, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T> callback = d as Callback<T>;
			
			if (callback != null) {
				callback(arg1);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

//Two parameters
static public class Messenger<T, U> {

	/// <summary>
	/// Two-argument form, with the same checks and table.
	/// </summary>
	static private Dictionary<string,Delegate> eventTable = MessengerInternal.eventTable;
	
	static public void AddListener (string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U>) eventTable[eventType] + handler;
	}
	
	static public void RemoveListener (string eventType, Callback<T, U> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U>) eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	static public void Broadcast (string eventType, T arg1, U arg2) {
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}
	
	static public void Broadcast (string eventType, T arg1, U arg2, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T, U> callback = d as Callback<T, U>;
			
			if (callback != null) {
				callback(arg1, arg2);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

//Three parameters
static public class Messenger<T, U, V> {

	/// <summary>
	/// Three-argument form, with the same checks and table.
	/// </summary>
	static private Dictionary<string,Delegate> eventTable = MessengerInternal.eventTable;
	
	static public void AddListener (string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>) eventTable[eventType] + handler;
	}
	
	static public void RemoveListener (string eventType, Callback<T, U, V> handler) {
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>) eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	
	static public void Broadcast (string eventType, T arg1, U arg2, V arg3) {
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}
	
	static public void Broadcast (string eventType, T arg1, U arg2, V arg3, MessengerMode mode) {
		MessengerInternal.OnBroadcasting(eventType, mode);
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T, U, V> callback = d as Callback<T, U, V>;
			
			if (callback != null) {
				callback(arg1, arg2, arg3);
			} else {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
