/*
 * Lists the results a native Android dialog can report back.
 */
namespace Ralvoro.Google.Billing
{
	public enum AndroidDialogResult
	{
		YES, NO, RATED, REMIND, DECLINED, CLOSED
	}
}
