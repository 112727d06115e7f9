// Stand-in for Microsoft.ApplicationBlocks.SmartClient.Offline (the Offline Application Block), which no
// package registry serves. It keeps the connection state in memory, starting online; GoOnline and GoOffline
// change it and call every registered handler with the new state, and Stop ends the notifications.
using System;

namespace Microsoft.ApplicationBlocks.SmartClient.Offline
{
	public enum ConnectionState
	{
		Online,
		Offline
	}

	public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs args);

	public class ConnectionStateChangedEventArgs : EventArgs
	{
		private ConnectionState _currentState;

		public ConnectionStateChangedEventArgs(ConnectionState currentState)
		{
			_currentState = currentState;
		}

		public ConnectionState CurrentState
		{
			get { return _currentState; }
		}
	}

	public static class Offline
	{
		private static ConnectionState _currentState = ConnectionState.Online;
		private static ConnectionStateChangedEventHandler _stateChanged;

		public static bool IsOnline
		{
			get { return _currentState == ConnectionState.Online; }
		}

		public static ConnectionState CurrentState
		{
			get { return _currentState; }
		}

		public static void GoOnline()
		{
			ChangeState(ConnectionState.Online);
		}

		public static void GoOffline()
		{
			ChangeState(ConnectionState.Offline);
		}

		public static void Stop()
		{
			_stateChanged = null;
		}

		public static void AddOfflineStateChangeNotify(ConnectionStateChangedEventHandler handler)
		{
			_stateChanged += handler;
		}

		private static void ChangeState(ConnectionState newState)
		{
			_currentState = newState;
			if (_stateChanged != null)
			{
				_stateChanged(null, new ConnectionStateChangedEventArgs(newState));
			}
		}
	}
}
