namespace Ralvoro.Google.Billing
{
	/// <summary>
	/// Event handler function.
	/// </summary>
	public delegate void EventHandlerFunction();

	/// <summary>
	/// Event handler function with extra parameter.
	/// </summary>
	public delegate void DataEventHandlerFunction(CEvent e);

	/// <summary>
	/// Event dispatcher interface.
	/// </summary>
	public interface BillingIDispatcher {
		
		/// <summary>
		/// adds the event listener with EventHandlerFunction.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="handler">Event handler.</param>
		void addEventListener(string eventName, EventHandlerFunction handler);
		
		/// <summary>
		/// adds the event listener by EventHandlerFunction.
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		/// <param name="handler">Event handler.</param>
		void addEventListener(int eventID, EventHandlerFunction handler);
		
		/// <summary>
		/// Adds the event listener with DataEventHandlerFunction.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="handler">Event handler.</param>
		void addEventListener(string eventName, DataEventHandlerFunction handler);
		
		/// <summary>
		/// Adds the event listener by DataEventHandlerFunction.
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		/// <param name="handler">Event handler.</param>
		void addEventListener(int eventID, DataEventHandlerFunction handler);
		
		/// <summary>
		/// Remove event listener with EventHandlerFunction.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="handler">Event handler.</param>
		void removeEventListener(string eventName, EventHandlerFunction handler);

		/// <summary>
		/// Remove event listener by EventHandlerFunction.
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		/// <param name="handler">Event handler.</param>
		void removeEventListener(int eventID, EventHandlerFunction handler);
		
		/// <summary>
		/// Remove event listener with DataEventHandlerFunction.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="handler">Event handler.</param>
		void removeEventListener(string eventName, DataEventHandlerFunction handler);
		
		/// <summary>
		/// Remove event listener by DataEventHandlerFunction.
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		/// <param name="handler">Event handler.</param>
		void removeEventListener(int eventID, DataEventHandlerFunction handler);
		
		/// <summary>
		/// Dispatch event with particular ID.
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		void dispatchEvent(int eventID);
		
		/// <summary>
		/// Dispatch event with particular ID and data.
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		/// <param name="data">Event data.</param>
		void dispatchEvent(int eventID, object data);

		/// <summary>
		/// Dispatch event with particular name.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		void dispatchEvent(string eventName);
		
		/// <summary>
		/// Dispatch event with particular name and data.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="data">Event data.</param>
		void dispatchEvent(string eventName, object data);

		/// <summary>
		/// Same as dispatchEvent(int eventID)
		/// </summary>
		/// <param name="eventID">Event ID.</param>
		void dispatch(int eventID);
		
		/// <summary>
		/// Same as dispatchEvent(int eventID, object data)
		/// </summary>
		void dispatch(int eventID, object data);
		
		/// <summary>
		/// Same as dispatchEvent(string eventName)
		/// </summary>
		void dispatch(string eventName);
		
		/// <summary>
		/// Same as dispatchEvent(string eventName, object data)
		/// </summary>
		void dispatch(string eventName, object data);
		
		/// <summary>
		/// Clears all events.
		/// </summary>
		void clearEvents();
	}

	/// <summary>
	/// Members take the ints 0 to 5 in declaration order. Inserting or reordering one shifts every
	/// later value wherever it is stored or compared as a number.
	/// </summary>
	public enum AndroidDialogResult
	{
		YES,
		NO,
		RATED,
		REMIND,
		DECLINED,
		CLOSED
	};

	/// <summary>
	/// PURCHASED is 0, the default of this type, so an unset field of it reads as PURCHASED.
	/// </summary>
	public enum GooglePurchaseState
	{
		PURCHASED,
		CANCELED,
		REFUNDED
	};
}
