namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for functionality relating to Play Games Events.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Loads all events. This is an asynchronous operation.
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="callback">Callback to invoke after events are loaded.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Loads a specified event. This is an asynchronous operation.
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="eventId">Identifier of the event to load.</param>
        /// <param name="callback">Callback to invoke after the event is loaded.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event. All events shown in the
        /// in-game event UI will be updated to reflect the new
        /// count.
        /// </summary>
        /// <param name="eventId">Identifier for the event</param>
        /// <param name="stepsToIncrement">The amount to increment
        /// the event by. If the event is of type REAL_TIME
        /// but this client does not support real time playback
        /// of events, this amount be will added to the
        /// total amount the next time the event is loaded.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
