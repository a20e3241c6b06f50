/// <summary>
/// Its single method, OnServerErrorRetrying, takes no arguments and is what implementers provide.
/// </summary>
public interface IServerErrorRetryingCallback {
	void OnServerErrorRetrying();
}
