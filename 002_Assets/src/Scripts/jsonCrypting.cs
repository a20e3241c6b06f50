using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// データレイヤへ渡すデータを透過的にﾀﾞﾌﾞﾙｸﾛｽしよう
/// </summary>
public class dataLayerCrypting
{
    private static void response_decode_impl (ref LitJson.JsonData response)
    {
    }

    private static void request_encode_impl (ref IDictionary<string, object> request)
    {
    }

    public static void response_decode (ref JsonData response)
    {
        response_decode_impl (ref response);
    }

    public static void request_encode (ref IDictionary<string, object> request)
    {
        request_encode_impl (ref request);
    }
}

/// <summary>
/// ﾃﾞｰﾀﾚｲﾔﾓﾃﾞﾙへ渡すデータを透過的にﾀﾞﾌﾞﾙｸﾛｽしよう
///
/// ｸﾗｲｱﾝﾄ直下にある通信を(系)ｽﾄﾘｰﾑを暗号化するためのコード
/// </summary>
public
class jsonStreamCrypting
{
    internal class vhscrypter: protocol.crypt_AES_RJ256
    {
      protected override
      string
      prm_key {
        get {
          return "KEY_PLACEHOLDER_0123456789ABCDEF";
        }
      }

      protected override
      string
      prm_iv {
        get {
          return "IV_PLACEHOLDER_0123456789ABCDEFG";
        }
      }
    }

    static
    readonly protocol.crypt_AES_RJ256
    _singleton
      = new vhscrypter();

    private static void response_decode_impl (ref string encoded)
    {
      encoded = _singleton.Decrypt(encoded);

      // ﾊﾟﾃﾞｨﾝｸﾞを取る
      encoded = encoded.TrimEnd(new [] {'\0'});
    }

    private static void request_encode_impl (ref string raw)
    {
      // ApiServerのバージョンが含まれた
      // appver,a,AES256ベターにRIJNDAEL
      raw = DATAPOOL.root.appver + ",a," + _singleton.Encrypt(raw);
    }

    /// <summary>
    /// decode string raw message
    /// </summary>
    /// <param name="encoded">inout the reference.("inout" is sort of C# incorrect terminology)</param>
    public static void response_decode (ref string encoded)
    {
      response_decode_impl(ref encoded);
    }

    /// <summary>
    /// encode string raw message
    /// </summary>
    /// <param name="encoded">inout the reference.("inout" is sort of C# incorrect terminology)</param>
    public static void request_encode (ref string encoded)
    {
      request_encode_impl(ref encoded);
    }
}
