/// <summary>
/// Sends the game session to the analytics service.
/// </summary>
public static class GAB {

	public static void f_Track_Session(bool _isStart){
		AnalyticsService.TrackSession(_isStart);
	}
}
