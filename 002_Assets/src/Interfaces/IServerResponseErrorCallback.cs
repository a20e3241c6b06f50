/// <summary>
/// Its one method, OnServerResponseError, takes no arguments and is what implementers provide.
/// </summary>
public interface IServerResponseErrorCallback {
	void OnServerResponseError();
}
