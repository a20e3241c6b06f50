// Stand-in for the Mobage SDK (DeNA), namespace Mobage.Ad: offerwall (loads, shows, and the person closes it at once) and event reporter.
using System;

namespace Mobage.Ad
{
	public enum FrameId
	{
		A = 0,
		B = 1,
		C = 2,
	}

	public enum ErrorCode
	{
		ServerError,
	}

	public class Error : EventArgs
	{
		public ErrorCode Code;

		public Error(ErrorCode code)
		{
			Code = code;
		}
	}

	public class Offerwall
	{
		public readonly FrameId frameId;
		public bool IsShown { get; private set; }

		public event EventHandler ReceiveAd;
		public event EventHandler<Error> FailedToReceiveAd;
		public event EventHandler LeaveApplication;
		public event EventHandler PresentScreen;
		public event EventHandler DismissScreen;

		public Offerwall(FrameId frameId)
		{
			this.frameId = frameId;
		}

		public void LoadAd()
		{
			if (ReceiveAd != null)
				ReceiveAd(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (IsShown)
				return;
			IsShown = true;
			if (PresentScreen != null)
				PresentScreen(this, EventArgs.Empty);
			Hide();	// closed at once, as the other SDK screens here
		}

		public void Hide()
		{
			if (!IsShown)
				return;
			IsShown = false;
			if (DismissScreen != null)
				DismissScreen(this, EventArgs.Empty);
		}
	}

	public class EventReporter
	{
		public static void SendCustomEvent(string label, Action onSuccess, Action<Error> onError)
		{
			onSuccess();
		}
	}
}
