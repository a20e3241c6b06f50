// Stand-in for the Mobage SDK (DeNA): the error passed to every onError callback.
public class MobageError
{
	public int code;
	public string description;

	public static MobageError CreateInternalError(string description)
	{
		MobageError error = new MobageError();
		error.code = 500;
		error.description = description;
		return error;
	}

	public override string ToString()
	{
		return "MobageError(" + code + "): " + description;
	}
}
