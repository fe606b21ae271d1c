/*
 * Pairs a message kind with optional text. The chained constructors default to SwitchToMain and an
 * empty string.
 */
namespace Diploma.MessageInfrastructure
{
	internal class SimpleMessage
	{
		public SimpleMessage ( ) : this ( MessageType.SwitchToMain ) { }

		public SimpleMessage ( MessageType type ) : this ( type, string.Empty ) { }

		public SimpleMessage ( MessageType type, string message )
		{
			Type = type;
			Message = message;
		}

		public MessageType Type { get; set; }

		public string Message { get; set; }

		/// <summary>
		/// Only two kinds exist, so senders and receivers must agree on these values.
		/// </summary>
		public enum MessageType
		{
			SwitchToMain,
			SettingsChanged
		}
	}
}
