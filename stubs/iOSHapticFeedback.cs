// Stand-in for the iOS haptic feedback plug-in (a device): prints each request.
using System;

public class iOSHapticFeedback
{
	public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();

	public enum iOSFeedbackType { Success }

	public void Trigger(iOSFeedbackType type) => Console.WriteLine("[haptic] " + type);
	public void showRateDialogue() => Console.WriteLine("[haptic] rate dialogue shown");
}
