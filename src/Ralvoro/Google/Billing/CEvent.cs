namespace Ralvoro.Google.Billing
{
	/// <summary>
	/// The event handed to a data handler; nothing reads it yet, so it holds nothing yet.
	/// </summary>
	public class CEvent
	{
	}
}
