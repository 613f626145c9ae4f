/*
 * Names the states a Google Play purchase can be in.
 */
namespace Ralvoro.Google.Billing
{
	public enum GooglePurchaseState
	{
		PURCHASED, CANCELED, REFUNDED
	}
}
