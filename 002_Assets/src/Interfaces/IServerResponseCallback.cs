/// <summary>
/// Implementers provide the single method OnServerResponse, which takes no arguments.
/// </summary>
public interface IServerResponseCallback {
	void OnServerResponse();
}
