using Xunit;

// The client's own protocol code: the request cipher and the reply mapping into DATAPOOL.
public class ProtocolTest
{
	[Fact]
	public void RequestEncodedByTheClientDecodesBack()
	{
		// appver becomes the first comma-separated field of the encoded body.
		DATAPOOL.root.appver = "1.0.0";
		string raw = "{\"id\":1,\"method\":\"user/login\",\"params\":[\"u\",\"s\"]}";
		string body = raw;
		jsonStreamCrypting.request_encode(ref body);
		// The limit of 3 keeps any commas in the cipher text inside parts[2].
		string[] parts = body.Split(new[] { ',' }, 3);
		Assert.Equal("1.0.0", parts[0]);
		Assert.Equal("a", parts[1]);
		Assert.NotEqual(raw, parts[2]);
		string decoded = parts[2];
		// response_decode undoes request_encode for the same text.
		jsonStreamCrypting.response_decode(ref decoded);
		Assert.Equal(raw, decoded);
	}

	[Fact]
	public void ReplyIsMappedIntoDatapoolAndNestedObjectsMerge()
	{
		// Quoted numbers are mapped into int fields: "param_1":"7" gives 7.
		jsonrpc_client.loadDataPool("{\"result\":{\"result_code\":{\"ID\":\"0\",\"message\":\"ok\"},\"uid\":\"42\","
			+ "\"userdata\":{\"name\":\"Hana\",\"level\":3,\"ap\":{\"interval\":180},\"musume\":[{\"musume_unique\":\"m1\",\"param_1\":\"7\"}]}}}");
		Assert.Equal("0", DATAPOOL.root.result_code.ID);
		Assert.Equal("42", DATAPOOL.root.uid);
		Assert.Equal(3, DATAPOOL.root.userdata.level);
		Assert.Equal(7, DATAPOOL.root.userdata.musume[0].param_1);

		// a later reply with only some keys leaves the others as they were; "_" keys are skipped
		jsonrpc_client.loadDataPool("{\"result\":{\"userdata\":{\"level\":4,\"_name\":\"x\"},\"unknown\":1}}");
		Assert.Equal(4, DATAPOOL.root.userdata.level);
		Assert.Equal("Hana", DATAPOOL.root.userdata.name);
		Assert.Equal(180, DATAPOOL.root.userdata.ap.interval);

		// 0 in place of an object clears it
		jsonrpc_client.loadDataPool("{\"result\":{\"userdata\":{\"ap\":0}}}");
		Assert.Null(DATAPOOL.root.userdata.ap);
	}
}
